/*
 * Holds the converter's user-adjustable options as static properties over SettingsStore, each
 * under a fixed string key with a fallback default, and uses some of them to split long output
 * lines. Several setters normalize what they store: top-of-file texts gain a trailing CRLF, empty
 * message and token values fall back to their defaults, and tag lists are cleaned into
 * semicolon-separated form. BreakLine rewrites one line in place through its ref argument and
 * inserts continuation lines into the caller's list after the given offset, running the
 * control-structure, method-declaration, method-call and string-concatenation passes in that
 * order. The passes read their switches and thresholds from the store on every access, so each
 * Preview method writes the caller's choices into the store, breaks a fixed sample line, joins the
 * result with CRLF and then writes the previous values back.
 */
namespace Options
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	/// <summary>
	/// Every getter reads straight from SettingsStore, so a value set anywhere is seen by the next
	/// read; the only values kept in this class are the key constants and the three default message
	/// strings.
	/// </summary>
	public static class ConversionOptions
	{

		private const string HeaderFilesTopTextKey = "add_to_top_of_header_files";
		/// <summary>
		/// Text for the top of header files, empty by default. The setter keeps the stored value
		/// either empty or ending in CRLF: "// header" is saved as "// header\r\n", while "//
		/// header\r\n" is saved unchanged. A null value throws when Length is read, before anything
		/// is stored.
		/// </summary>
		public static string HeaderFilesTopText
		{
			get
			{
				return SettingsStore.GetString(HeaderFilesTopTextKey, "");
			}
			set
			{
				// Empty text is stored as is, so clearing the option does not leave a lone CRLF
				// behind; text that already ends in CRLF is not given a second one.
				if (value.Length == 0 || StringHelper.EndsWithOrdinal(value, "\r\n"))
				{
					SettingsStore.SetString(HeaderFilesTopTextKey, value);
				}
				else
				{
					SettingsStore.SetString(HeaderFilesTopTextKey, value + "\r\n");
				}
			}
		}

		private const string CppFilesTopTextKey = "add_to_top_of_.cpp_files";
		/// <summary>
		/// Same normalization as HeaderFilesTopText under its own key: empty stays empty, and
		/// anything else is stored ending in CRLF, with one appended only when it is missing.
		/// </summary>
		public static string CppFilesTopText
		{
			get
			{
				return SettingsStore.GetString(CppFilesTopTextKey, "");
			}
			set
			{
				if (value.Length == 0 || StringHelper.EndsWithOrdinal(value, "\r\n"))
				{
					SettingsStore.SetString(CppFilesTopTextKey, value);
				}
				else
				{
					SettingsStore.SetString(CppFilesTopTextKey, value + "\r\n");
				}
			}
		}

		private const string FilesTopTextKey = "add_to_top_of_files";
		/// <summary>
		/// Text for the top of every converted file, normalized like the header and .cpp texts so
		/// it is stored empty or ending in CRLF.
		/// </summary>
		public static string FilesTopText
		{
			get
			{
				return SettingsStore.GetString(FilesTopTextKey, "");
			}
			set
			{
				if (value.Length == 0 || StringHelper.EndsWithOrdinal(value, "\r\n"))
				{
					SettingsStore.SetString(FilesTopTextKey, value);
				}
				else
				{
					SettingsStore.SetString(FilesTopTextKey, value + "\r\n");
				}
			}
		}

		private const string SlashNLineEndingsKey = "slash_n_line_endings";
		/// <summary>
		/// Off by default and stored exactly as given.
		/// </summary>
		public static bool SlashNLineEndings
		{
			get
			{
				return SettingsStore.GetBool(SlashNLineEndingsKey, false);
			}
			set
			{
				SettingsStore.SetBool(SlashNLineEndingsKey, value);
			}
		}

		private const string CopyNonCodeFilesKey = "copy_non_code_files_in_folder_conversion";
		public static bool CopyNonCodeFiles
		{
			get
			{
				return SettingsStore.GetBool(CopyNonCodeFilesKey, false);
			}
			set
			{
				SettingsStore.SetBool(CopyNonCodeFilesKey, value);
			}
		}

		/// <summary>
		/// Built once, when the class is initialized, from the upper-cased App.ProductName followed
		/// by " NOTE: "; it is not rebuilt afterwards.
		/// </summary>
		private static readonly string DefaultNoteMessage = App.ProductName.ToUpper() + " NOTE: ";
		private const string NoteMessageKey = "note_message";
		/// <summary>
		/// Prefix for notes. The setter maps an empty value to the default rather than storing an
		/// empty string, so setting "" restores the product-based prefix.
		/// </summary>
		public static string NoteMessage
		{
			get
			{
				return SettingsStore.GetString(NoteMessageKey, DefaultNoteMessage);
			}
			set
			{
				if (value.Length > 0)
				{
					SettingsStore.SetString(NoteMessageKey, value);
				}
				else
				{
					SettingsStore.SetString(NoteMessageKey, DefaultNoteMessage);
				}
			}
		}

		private static readonly string DefaultWarningMessage = App.ProductName.ToUpper() + " WARNING: ";
		private const string WarningMessageKey = "warning_message";
		/// <summary>
		/// Same pattern as NoteMessage with the " WARNING: " default: empty input resets the stored
		/// value to that default.
		/// </summary>
		public static string WarningMessage
		{
			get
			{
				return SettingsStore.GetString(WarningMessageKey, DefaultWarningMessage);
			}
			set
			{
				if (value.Length > 0)
				{
					SettingsStore.SetString(WarningMessageKey, value);
				}
				else
				{
					SettingsStore.SetString(WarningMessageKey, DefaultWarningMessage);
				}
			}
		}

		private static readonly string DefaultTaskMessage = App.ProductName.ToUpper() + " TASK: ";
		private const string TaskMessageKey = "task_message";
		/// <summary>
		/// Same pattern as NoteMessage with the " TASK: " default: empty input resets the stored
		/// value to that default.
		/// </summary>
		public static string TaskMessage
		{
			get
			{
				return SettingsStore.GetString(TaskMessageKey, DefaultTaskMessage);
			}
			set
			{
				if (value.Length > 0)
				{
					SettingsStore.SetString(TaskMessageKey, value);
				}
				else
				{
					SettingsStore.SetString(TaskMessageKey, DefaultTaskMessage);
				}
			}
		}

		private const string OmitFromConversionTagKey = "omit_from_conversion_tag";
		/// <summary>
		/// Semicolon-separated tag list, empty by default. The setter splits on ';', trims each
		/// piece, drops pieces that are empty or exactly ".", and rejoins with ';'. Trace for "a ;
		/// ; . ;b;": the pieces trim to "a", "", ".", "b", ""; "a" and "b" each get a separator
		/// because neither is the last array element, giving "a;b;", and the final TrimEnd leaves
		/// "a;b".
		/// </summary>
		public static string OmitFromConversionTags
		{
			get
			{
				return SettingsStore.GetString(OmitFromConversionTagKey, "");
			}
			set
			{
				string conversionTags = value;
				conversionTags = StringHelper.TrimWhitespace(conversionTags);
				// Input that is empty after StringHelper.TrimWhitespace skips the splitting and is
				// stored as an empty string.
				if (conversionTags.Length > 0)
				{
					string[] OmitTags = conversionTags.Split(';');
					conversionTags = "";
					for (int I = 0; I < OmitTags.Length; I++)
					{
						OmitTags[I] = OmitTags[I].Trim();
						if (OmitTags[I].Length == 0 || OmitTags[I] == ".")
						{
							continue;
						}
						conversionTags += OmitTags[I];
						// A separator follows each kept piece that is not the last array element,
						// even when every later piece is skipped, so the list can end in ';' at
						// this point.
						if (I < OmitTags.Length - 1)
						{
							conversionTags += ";";
						}
					}
					// Removes the trailing separators left when the last pieces were skipped;
					// separators never build up in the middle because skipped pieces add nothing.
					conversionTags = conversionTags.TrimEnd(';');
				}
				SettingsStore.SetString(OmitFromConversionTagKey, conversionTags);
			}
		}

		private const string CopyUnconvertedKey = "copy_unconverted";
		/// <summary>
		/// Cleaned exactly like OmitFromConversionTags (split on ';', trimmed, empty and "." pieces
		/// dropped, trailing ';' removed) but stored under its own key.
		/// </summary>
		public static string CopyUnconvertedTags
		{
			get
			{
				return SettingsStore.GetString(CopyUnconvertedKey, "");
			}
			set
			{
				string conversionTags = value;
				conversionTags = StringHelper.TrimWhitespace(conversionTags);
				if (conversionTags.Length > 0)
				{
					string[] OmitTags = conversionTags.Split(';');
					conversionTags = "";
					for (int I = 0; I < OmitTags.Length; I++)
					{
						OmitTags[I] = OmitTags[I].Trim();
						if (OmitTags[I].Length == 0 || OmitTags[I] == ".")
						{
							continue;
						}
						conversionTags += OmitTags[I];
						if (I < OmitTags.Length - 1)
						{
							conversionTags += ";";
						}
					}
					conversionTags = conversionTags.TrimEnd(';');
				}
				SettingsStore.SetString(CopyUnconvertedKey, conversionTags);
			}
		}

		private const string TabSizeKey = "tab_size";
		/// <summary>
		/// Tab width, 4 by default. The setter stores the value and also passes it to
		/// Indentation.SetTabSize; no range check is made, so zero or a negative width reaches both
		/// unchanged.
		/// </summary>
		public static int TabSize
		{
			get
			{
				return SettingsStore.GetInt(TabSizeKey, 4);
			}
			set
			{
				SettingsStore.SetInt(TabSizeKey, value);
				Indentation.SetTabSize(value);
			}
		}

		private const string LeadingWhiteSpaceTabsKey = "leading_white_space_tabs";
		/// <summary>
		/// The target language only picks the fallback passed to GetBool: false for Python, true
		/// for other targets. A stored value is returned in the same way for every target.
		/// </summary>
		public static bool LeadingWhiteSpaceTabs
		{
			get
			{
				if (App.TargetIsPython)
				{
					return SettingsStore.GetBool(LeadingWhiteSpaceTabsKey, false);
				}
				return SettingsStore.GetBool(LeadingWhiteSpaceTabsKey, true);
			}
			set
			{
				SettingsStore.SetBool(LeadingWhiteSpaceTabsKey, value);
			}
		}

		/// <summary>
		/// Rejects the empty string before asking IdentifierHelper, so "" gives false whatever that
		/// helper would return; otherwise the helper's verdict is returned unchanged.
		/// </summary>
		public static bool IsValidIdentifier(string identifier)
		{
			if (identifier.Length == 0 || !IdentifierHelper.IsValidIdentifier(identifier))
			{
				return false;
			}
			return true;
		}

		internal static string ApplyRenamingToken(string Name, bool allCaps, NameCasing typeCaps = NameCasing.None)
		{
			string convertedName;
			// RenamingAsSuffix and RenamingToken are read from the store on every call, so a
			// change to either applies to the next rename.
			if (RenamingAsSuffix)
			{
				convertedName = Name + RenamingToken;
				if (StringHelper.StartsWithChar(convertedName, '@'))
				{
					convertedName = convertedName.Substring(1);
				}
			}
			else
			{
				if (StringHelper.StartsWithChar(Name, '@'))
				{
					convertedName = RenamingToken + Name.Substring(1);
				}
				else
				{
					convertedName = RenamingToken + Name;
				}
			}
			if (typeCaps != NameCasing.None)
			{
				if (typeCaps == NameCasing.Type)
				{
					string convertedName2;
					if (CaseConverter.TryConvertTypeName(convertedName, allCaps, out convertedName2))
					{
						convertedName = convertedName2;
					}
				}
				else if (typeCaps == NameCasing.Method)
				{
					string convertedName3;
					if (CaseConverter.TryConvertMethodName(convertedName, allCaps, out convertedName3))
					{
						convertedName = convertedName3;
					}
				}
				else if (typeCaps == NameCasing.Local)
				{
					string convertedName4;
					if (CaseConverter.TryConvertLocalName(convertedName, out convertedName4))
					{
						convertedName = convertedName4;
					}
				}
			}
			return convertedName;
		}

		private const string RenamingTokenKey = "renaming_token";
		private const string DefaultRenamingToken = "_Conflict";
		/// <summary>
		/// Text attached by ApplyRenamingToken, "_Conflict" unless set. An empty value is replaced
		/// by that default before storing, so this setter never stores an empty token.
		/// </summary>
		public static string RenamingToken
		{
			get
			{
				return SettingsStore.GetString(RenamingTokenKey, DefaultRenamingToken);
			}
			set
			{
				string token = value;
				if (token.Length == 0)
				{
					token = DefaultRenamingToken;
				}
				SettingsStore.SetString(RenamingTokenKey, token);
			}
		}

		private const string RenamingSuffixKey = "renaming_suffix";
		/// <summary>
		/// Chooses suffix placement (true, the default) or prefix placement of RenamingToken in
		/// ApplyRenamingToken.
		/// </summary>
		public static bool RenamingAsSuffix
		{
			get
			{
				return SettingsStore.GetBool(RenamingSuffixKey, true);
			}
			set
			{
				SettingsStore.SetBool(RenamingSuffixKey, value);
			}
		}

		/// <summary>
		/// With useReplacement set, the renaming token and method casing are applied to
		/// replacement, or to original when replacement is empty. Without it, replacement is
		/// returned unchanged and original is ignored, so an empty replacement yields an empty
		/// string. For example, original "run", empty replacement, useReplacement true and the
		/// default suffix token give CaseConverter's method form of "run_Conflict", or
		/// "run_Conflict" itself when that conversion fails.
		/// </summary>
		public static string GetMethodRename(string original, string replacement, bool allCaps, bool useReplacement)
		{
			if (useReplacement)
			{
                if (replacement.Length > 0)
				{
					return ApplyRenamingToken(replacement, allCaps, NameCasing.Method);
				}
                else
				{
                    return ApplyRenamingToken(original, allCaps, NameCasing.Method);
				}
			}
			else
			{
                if (replacement.Length > 0)
				{
					return replacement;
				}
                else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Same choice as GetMethodRename, using Local casing and always passing false for allCaps,
		/// which the Local branch of ApplyRenamingToken does not read anyway.
		/// </summary>
		public static string GetLocalRename(string original, string replacement, bool useReplacement)
		{
			if (useReplacement)
			{
                if (replacement.Length > 0)
				{
					return ApplyRenamingToken(replacement, false, NameCasing.Local);
				}
                else
				{
                    return ApplyRenamingToken(original, false, NameCasing.Local);
				}
			}
			else
			{
                if (replacement.Length > 0)
				{
					return replacement;
				}
                else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Same choice as GetMethodRename with NameCasing.Field; ApplyRenamingToken has no Field
		/// branch, so the token is attached but no case conversion is tried and allCaps has no
		/// effect.
		/// </summary>
		public static string GetFieldRename(string original, string replacement, bool allCaps, bool useReplacement)
		{
			if (useReplacement)
			{
                if (replacement.Length > 0)
				{
					return ApplyRenamingToken(replacement, allCaps, NameCasing.Field);
				}
                else
				{
                    return ApplyRenamingToken(original, allCaps, NameCasing.Field);
				}
			}
			else
			{
                if (replacement.Length > 0)
				{
					return replacement;
				}
                else
				{
					return "";
				}
			}
		}

		private const string BreakStringConcatenationKey = "break_string_concatenation";
		/// <summary>
		/// Master switch for BreakStringConcatenationLine, off by default.
		/// </summary>
		public static bool BreakStringConcatenation
		{
			get
			{
				return SettingsStore.GetBool(BreakStringConcatenationKey, false);
			}
			set
			{
				SettingsStore.SetBool(BreakStringConcatenationKey, value);
			}
		}

		private const string BreakStringConcatenationOperatorAtStartKey = "break_string_concatenation_with_operator_at_start";
		/// <summary>
		/// True (the default) starts the continuation line with the '+'; false leaves the '+' at
		/// the end of the line being broken.
		/// </summary>
		public static bool BreakStringConcatenationOperatorAtStart
		{
			get
			{
				return SettingsStore.GetBool(BreakStringConcatenationOperatorAtStartKey, true);
			}
			set
			{
				SettingsStore.SetBool(BreakStringConcatenationOperatorAtStartKey, value);
			}
		}

		private const string BreakStringConcatenationMinimumLineLengthKey = "break_string_concatenation_minimum_line_length";
		/// <summary>
		/// Lines shorter than this (30 by default) are not scanned; a line of exactly this length
		/// is, because the check uses &gt;=.
		/// </summary>
		public static int BreakStringConcatenationMinimumLineLength
		{
			get
			{
				return SettingsStore.GetInt(BreakStringConcatenationMinimumLineLengthKey, 30);
			}
			set
			{
				SettingsStore.SetInt(BreakStringConcatenationMinimumLineLengthKey, value);
			}
		}

		/// <summary>
		/// Shows how a sample assignment of five literals would be broken with the given
		/// string-concatenation choices. The sample follows the target syntax: '&amp;' for VB, '+'
		/// without a semicolon for Python, and '+' with a trailing semicolon otherwise.
		/// </summary>
		public static string PreviewStringConcatenation(bool _break, bool operatorAtStart, int minimumLineLength)
		{
			string source;
			if (App.TargetIsVB)
			{
				source = "test = \"literal1\" & \"literal2\" & \"literal3\" & \"literal4\" & \"literal5\"";
			}
			else if (App.TargetIsPython)
			{
				source = "test = \"literal1\" + \"literal2\" + \"literal3\" + \"literal4\" + \"literal5\"";
			}
			else
			{
				source = "test = \"literal1\" + \"literal2\" + \"literal3\" + \"literal4\" + \"literal5\";";
			}
			// Index 0 holds the untouched sample; BreakLine inserts continuation lines after
			// offset 0 and rewrites source itself into the first output line.
			System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>() {source};
			// The caller's choices go into the shared store because the passes only read settings
			// from there, so the current values are kept here to be written back once the preview
			// is built.
			bool oldBreak = BreakStringConcatenation;
			bool oldOperatorAtStart = BreakStringConcatenationOperatorAtStart;
			int oldMinimumLineLength = BreakStringConcatenationMinimumLineLength;
			BreakStringConcatenation = _break;
			BreakStringConcatenationOperatorAtStart = operatorAtStart;
			BreakStringConcatenationMinimumLineLength = minimumLineLength;
			// All four passes run, not only string concatenation; the control-structure,
			// declaration and call passes use whatever is stored, so when they are enabled they
			// can also change this preview.
			BreakLine(ref source, lines, 0);
			// source is the rewritten first line, and for string concatenation it already contains
			// the CRLF-separated continuation lines; lines[0] still holds the unmodified sample,
			// so joining starts at index 1.
			string preview = source;
			for (int I = 1; I < lines.Count; I++)
			{
				preview += "\r\n" + lines[I];
			}
			// Writing the saved values back has to happen after the preview string is built and
			// before returning, because real conversions read the same keys.
			BreakStringConcatenation = oldBreak;
			BreakStringConcatenationOperatorAtStart = oldOperatorAtStart;
			BreakStringConcatenationMinimumLineLength = oldMinimumLineLength;
			return preview;
		}

		private const string BreakControlStructuresKey = "break_control_structures";
		/// <summary>
		/// Master switch for BreakControlStructureLine, off by default.
		/// </summary>
		public static bool BreakControlStructures
		{
			get
			{
				return SettingsStore.GetBool(BreakControlStructuresKey, false);
			}
			set
			{
				SettingsStore.SetBool(BreakControlStructuresKey, value);
			}
		}

		private const string BreakControlStructuresLogicalOpsAtStartKey = "break_control_structures_logical_ops_at_start";
		/// <summary>
		/// True (the default) starts each continuation line with its 'and' or 'or'; false ends each
		/// broken line with the operator instead.
		/// </summary>
		public static bool BreakControlStructuresLogicalOpsAtStart
		{
			get
			{
				return SettingsStore.GetBool(BreakControlStructuresLogicalOpsAtStartKey, true);
			}
			set
			{
				SettingsStore.SetBool(BreakControlStructuresLogicalOpsAtStartKey, value);
			}
		}

		private const string BreakControlStructuresFirstConditionOnNewLineKey = "break_control_structures_first_condition_on_new_line";
		/// <summary>
		/// When true, the first condition also goes on its own line and the first line ends at the
		/// opening parenthesis.
		/// </summary>
		public static bool BreakControlStructuresFirstConditionOnNewLine
		{
			get
			{
				return SettingsStore.GetBool(BreakControlStructuresFirstConditionOnNewLineKey, false);
			}
			set
			{
				SettingsStore.SetBool(BreakControlStructuresFirstConditionOnNewLineKey, value);
			}
		}

		private const string BreakControlStructuresClosingParenOnNewLineKey = "break_control_structures_closing_parenthesis_on_new_line";
		/// <summary>
		/// When true, the last condition and the closing "):" are put on separate lines.
		/// </summary>
		public static bool BreakControlStructuresClosingParenOnNewLine
		{
			get
			{
				return SettingsStore.GetBool(BreakControlStructuresClosingParenOnNewLineKey, false);
			}
			set
			{
				SettingsStore.SetBool(BreakControlStructuresClosingParenOnNewLineKey, value);
			}
		}

		private const string BreakControlStructuresIndentClosingParenKey = "break_control_structures_indent_closing_parenthesis";
		/// <summary>
		/// Only read when the closing parenthesis is on its own line; true (the default) adds one
		/// IndentString before it.
		/// </summary>
		public static bool BreakControlStructuresIndentClosingParen
		{
			get
			{
				return SettingsStore.GetBool(BreakControlStructuresIndentClosingParenKey, true);
			}
			set
			{
				SettingsStore.SetBool(BreakControlStructuresIndentClosingParenKey, value);
			}
		}

		private const string BreakControlStructuresMinimumConditionsKey = "break_control_structures_minimum_conditions";
		/// <summary>
		/// Number of top-level conditions (accepted operators plus one) needed for a break; 2 by
		/// default.
		/// </summary>
		public static int BreakControlStructuresMinimumConditions
		{
			get
			{
				return SettingsStore.GetInt(BreakControlStructuresMinimumConditionsKey, 2);
			}
			set
			{
				SettingsStore.SetInt(BreakControlStructuresMinimumConditionsKey, value);
			}
		}

		private const string BreakControlStructuresMinimumLineLengthKey = "break_control_structures_minimum_line_length";
		/// <summary>
		/// Compared with &gt;= against the whole line length; 20 by default.
		/// </summary>
		public static int BreakControlStructuresMinimumLineLength
		{
			get
			{
				return SettingsStore.GetInt(BreakControlStructuresMinimumLineLengthKey, 20);
			}
			set
			{
				SettingsStore.SetInt(BreakControlStructuresMinimumLineLengthKey, value);
			}
		}

		private const string BreakControlStructuresRequireBothKey = "break_control_structures_require_both_conditions";
		/// <summary>
		/// When true (the default) the pass runs only for lines that meet the length threshold and
		/// then also needs the minimum condition count. When false it runs for any length, and a
		/// break follows if the length is met with more than one condition or the count alone
		/// reaches the minimum.
		/// </summary>
		public static bool BreakControlStructuresRequireBoth
		{
			get
			{
				return SettingsStore.GetBool(BreakControlStructuresRequireBothKey, true);
			}
			set
			{
				SettingsStore.SetBool(BreakControlStructuresRequireBothKey, value);
			}
		}

		/// <summary>
		/// VB preview: only the switch, operator placement and the two thresholds are overridden,
		/// so the first-condition and closing-parenthesis options keep their stored values during
		/// BreakLine.
		/// </summary>
		public static string PreviewVBControlStructure(bool _break, bool operatorAtStart, int minimumConditions, int minimumLineLength)
		{
			string source = "If One AndAlso Two Then";
			System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>() {source};
			bool oldBreak = BreakControlStructures;
			bool oldOperatorAtStart = BreakControlStructuresLogicalOpsAtStart;
			int oldMinimumConditions = BreakControlStructuresMinimumConditions;
			int oldMinimumLineLength = BreakControlStructuresMinimumLineLength;
			BreakControlStructures = _break;
			BreakControlStructuresLogicalOpsAtStart = operatorAtStart;
			BreakControlStructuresMinimumConditions = minimumConditions;
			BreakControlStructuresMinimumLineLength = minimumLineLength;
			BreakLine(ref source, lines, 0);
			string preview = source;
			for (int I = 1; I < lines.Count; I++)
			{
				preview += "\r\n" + lines[I];
			}
			BreakControlStructures = oldBreak;
			BreakControlStructuresLogicalOpsAtStart = oldOperatorAtStart;
			BreakControlStructuresMinimumConditions = oldMinimumConditions;
			BreakControlStructuresMinimumLineLength = oldMinimumLineLength;
			return preview;
		}

		/// <summary>
		/// Python preview: all seven control-structure options given as parameters are swapped in,
		/// while BreakControlStructuresRequireBoth keeps its stored value; the same seven are
		/// written back after the lines are joined.
		/// </summary>
		public static string PreviewPythonControlStructure(bool _break, bool operatorAtStart, bool newLineAfterOpener, bool closerOnNewLine, bool indentCloser, int minimumConditions, int minimumLineLength)
		{
			string source = "if condition1 and condition2:";
			System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>() {source};
			bool oldBreak = BreakControlStructures;
			bool oldOperatorAtStart = BreakControlStructuresLogicalOpsAtStart;
			bool oldNewLineAfterOpener = BreakControlStructuresFirstConditionOnNewLine;
			bool oldCloserOnNewLine = BreakControlStructuresClosingParenOnNewLine;
			bool oldIndentCloser = BreakControlStructuresIndentClosingParen;
			int oldMinimumConditions = BreakControlStructuresMinimumConditions;
			int oldMinimumLineLength = BreakControlStructuresMinimumLineLength;
			BreakControlStructures = _break;
			BreakControlStructuresLogicalOpsAtStart = operatorAtStart;
			BreakControlStructuresFirstConditionOnNewLine = newLineAfterOpener;
			BreakControlStructuresClosingParenOnNewLine = closerOnNewLine;
			BreakControlStructuresIndentClosingParen = indentCloser;
			BreakControlStructuresMinimumConditions = minimumConditions;
			BreakControlStructuresMinimumLineLength = minimumLineLength;
			BreakLine(ref source, lines, 0);
			string preview = source;
			for (int I = 1; I < lines.Count; I++)
			{
				preview += "\r\n" + lines[I];
			}
			BreakControlStructures = oldBreak;
			BreakControlStructuresLogicalOpsAtStart = oldOperatorAtStart;
			BreakControlStructuresFirstConditionOnNewLine = oldNewLineAfterOpener;
			BreakControlStructuresClosingParenOnNewLine = oldCloserOnNewLine;
			BreakControlStructuresIndentClosingParen = oldIndentCloser;
			BreakControlStructuresMinimumConditions = oldMinimumConditions;
			BreakControlStructuresMinimumLineLength = oldMinimumLineLength;
			return preview;
		}

		/// <summary>
		/// Same swap, break, join and restore sequence as the Python preview, using a C-style
		/// sample condition.
		/// </summary>
		public static string PreviewCStyleControlStructure(bool _break, bool operatorAtStart, bool newLineAfterOpener, bool closerOnNewLine, bool indentCloser, int minimumConditions, int minimumLineLength)
		{
			string source = "if (condition1 && condition2)";
			System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>() {source};
			bool oldBreak = BreakControlStructures;
			bool oldOperatorAtStart = BreakControlStructuresLogicalOpsAtStart;
			bool oldNewLineAfterOpener = BreakControlStructuresFirstConditionOnNewLine;
			bool oldCloserOnNewLine = BreakControlStructuresClosingParenOnNewLine;
			bool oldIndentCloser = BreakControlStructuresIndentClosingParen;
			int oldMinimumConditions = BreakControlStructuresMinimumConditions;
			int oldMinimumLineLength = BreakControlStructuresMinimumLineLength;
			BreakControlStructures = _break;
			BreakControlStructuresLogicalOpsAtStart = operatorAtStart;
			BreakControlStructuresFirstConditionOnNewLine = newLineAfterOpener;
			BreakControlStructuresClosingParenOnNewLine = closerOnNewLine;
			BreakControlStructuresIndentClosingParen = indentCloser;
			BreakControlStructuresMinimumConditions = minimumConditions;
			BreakControlStructuresMinimumLineLength = minimumLineLength;
			BreakLine(ref source, lines, 0);
			string preview = source;
			for (int I = 1; I < lines.Count; I++)
			{
				preview += "\r\n" + lines[I];
			}
			BreakControlStructures = oldBreak;
			BreakControlStructuresLogicalOpsAtStart = oldOperatorAtStart;
			BreakControlStructuresFirstConditionOnNewLine = oldNewLineAfterOpener;
			BreakControlStructuresClosingParenOnNewLine = oldCloserOnNewLine;
			BreakControlStructuresIndentClosingParen = oldIndentCloser;
			BreakControlStructuresMinimumConditions = oldMinimumConditions;
			BreakControlStructuresMinimumLineLength = oldMinimumLineLength;
			return preview;
		}

		private const string BreakMethodDeclarationsKey = "break_method_declarations_on_parameters";
		/// <summary>
		/// Master switch for BreakMethodDeclarationLine, off by default.
		/// </summary>
		public static bool BreakMethodDeclarations
		{
			get
			{
				return SettingsStore.GetBool(BreakMethodDeclarationsKey, false);
			}
			set
			{
				SettingsStore.SetBool(BreakMethodDeclarationsKey, value);
			}
		}

		private const string BreakMethodDeclarationsFirstItemOnNewLineKey = "break_method_declarations_first_item_on_new_line";
		/// <summary>
		/// When true the line is cut right after '(' and every parameter moves to continuation
		/// lines; when false the first parameter stays on the opening line.
		/// </summary>
		public static bool BreakMethodDeclarationsFirstItemOnNewLine
		{
			get
			{
				return SettingsStore.GetBool(BreakMethodDeclarationsFirstItemOnNewLineKey, false);
			}
			set
			{
				SettingsStore.SetBool(BreakMethodDeclarationsFirstItemOnNewLineKey, value);
			}
		}

		private const string BreakMethodDeclarationsClosingParenOnNewLineKey = "break_method_declarations_closing_parenthesis_on_new_line";
		/// <summary>
		/// When true the last parameter chunk and the ')' with whatever followed it go on separate
		/// lines.
		/// </summary>
		public static bool BreakMethodDeclarationsClosingParenOnNewLine
		{
			get
			{
				return SettingsStore.GetBool(BreakMethodDeclarationsClosingParenOnNewLineKey, false);
			}
			set
			{
				SettingsStore.SetBool(BreakMethodDeclarationsClosingParenOnNewLineKey, value);
			}
		}

		private const string BreakMethodDeclarationsIndentClosingParenKey = "break_method_declarations_indent_closing_parenthesis";
		/// <summary>
		/// Only read when the ')' is on its own line; true (the default) indents it one level past
		/// the line's leading whitespace, or to the aligned column for Python.
		/// </summary>
		public static bool BreakMethodDeclarationsIndentClosingParen
		{
			get
			{
				return SettingsStore.GetBool(BreakMethodDeclarationsIndentClosingParenKey, true);
			}
			set
			{
				SettingsStore.SetBool(BreakMethodDeclarationsIndentClosingParenKey, value);
			}
		}

		private const string BreakMethodDeclarationsMaxCharsPerLineKey = "break_method_declarations_maximum_characters_per_line";
		/// <summary>
		/// Serves both as the line length a declaration must exceed before it is broken and as the
		/// width limit for packing parameters onto one continuation line; the fallback is 20 for
		/// Python and 30 otherwise.
		/// </summary>
		public static int BreakMethodDeclarationsMaxCharsPerLine
		{
			get
			{
				if (App.TargetIsPython)
				{
					return SettingsStore.GetInt(BreakMethodDeclarationsMaxCharsPerLineKey, 20);
				}
				return SettingsStore.GetInt(BreakMethodDeclarationsMaxCharsPerLineKey, 30);
			}
			set
			{
				SettingsStore.SetInt(BreakMethodDeclarationsMaxCharsPerLineKey, value);
			}
		}

		private const string BreakMethodDeclarationsMinimumItemsKey = "break_method_declarations_minimum_items";
		/// <summary>
		/// Fewest parameters a declaration needs to be broken; a single parameter is never broken
		/// whatever this value is, because the pass also requires more than one.
		/// </summary>
		public static int BreakMethodDeclarationsMinimumItems
		{
			get
			{
				return SettingsStore.GetInt(BreakMethodDeclarationsMinimumItemsKey, 2);
			}
			set
			{
				SettingsStore.SetInt(BreakMethodDeclarationsMinimumItemsKey, value);
			}
		}

		/// <summary>
		/// Declaration preview with a target-specific sample signature; the six declaration options
		/// are swapped into the store around BreakLine and restored afterwards, as in the other
		/// previews.
		/// </summary>
		public static string PreviewMethodDeclaration(bool _break, bool itemOnNewLine, bool closerOnNewLine, bool indentCloser, int minimumItems, int maximumCharsPerLine)
		{
			string source;
			if (App.TargetIsVB)
			{
				source = "Sub method(parameterOne As Foo, parameterTwo As Bar)";
			}
			else if (App.TargetIsPython)
			{
				source = "def method(parameterOne, parameterTwo):";
			}
			else
			{
				source = "void method(Foo parameterOne, Bar parameterTwo)";
			}
			System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>() {source};
			bool oldBreak = BreakMethodDeclarations;
			bool oldItemOnNewLine = BreakMethodDeclarationsFirstItemOnNewLine;
			bool oldCloserOnNewLine = BreakMethodDeclarationsClosingParenOnNewLine;
			bool oldIndentCloser = BreakMethodDeclarationsIndentClosingParen;
			int oldMinimumItems = BreakMethodDeclarationsMinimumItems;
			int oldMaximumCharsPerLine = BreakMethodDeclarationsMaxCharsPerLine;
			BreakMethodDeclarations = _break;
			BreakMethodDeclarationsFirstItemOnNewLine = itemOnNewLine;
			BreakMethodDeclarationsClosingParenOnNewLine = closerOnNewLine;
			BreakMethodDeclarationsIndentClosingParen = indentCloser;
			BreakMethodDeclarationsMinimumItems = minimumItems;
			BreakMethodDeclarationsMaxCharsPerLine = maximumCharsPerLine;
			BreakLine(ref source, lines, 0);
			string preview = source;
			for (int I = 1; I < lines.Count; I++)
			{
				preview += "\r\n" + lines[I];
			}
			BreakMethodDeclarations = oldBreak;
			BreakMethodDeclarationsFirstItemOnNewLine = oldItemOnNewLine;
			BreakMethodDeclarationsClosingParenOnNewLine = oldCloserOnNewLine;
			BreakMethodDeclarationsIndentClosingParen = oldIndentCloser;
			BreakMethodDeclarationsMinimumItems = oldMinimumItems;
			BreakMethodDeclarationsMaxCharsPerLine = oldMaximumCharsPerLine;
			return preview;
		}

		private const string BreakMethodCallsKey = "break_method_calls_on_arguments";
		/// <summary>
		/// Master switch for BreakMethodCallLine, off by default.
		/// </summary>
		public static bool BreakMethodCalls
		{
			get
			{
				return SettingsStore.GetBool(BreakMethodCallsKey, false);
			}
			set
			{
				SettingsStore.SetBool(BreakMethodCallsKey, value);
			}
		}

		private const string BreakMethodCallsFirstItemOnNewLineKey = "break_method_calls_first_item_on_new_line";
		/// <summary>
		/// When true the line is cut right after '(' and every argument moves to continuation
		/// lines; when false the first argument stays on the opening line.
		/// </summary>
		public static bool BreakMethodCallsFirstItemOnNewLine
		{
			get
			{
				return SettingsStore.GetBool(BreakMethodCallsFirstItemOnNewLineKey, false);
			}
			set
			{
				SettingsStore.SetBool(BreakMethodCallsFirstItemOnNewLineKey, value);
			}
		}

		private const string BreakMethodCallsClosingParenOnNewLineKey = "break_method_calls_closing_parenthesis_on_new_line";
		public static bool BreakMethodCallsClosingParenOnNewLine
		{
			get
			{
				return SettingsStore.GetBool(BreakMethodCallsClosingParenOnNewLineKey, false);
			}
			set
			{
				SettingsStore.SetBool(BreakMethodCallsClosingParenOnNewLineKey, value);
			}
		}

		private const string BreakMethodCallsIndentClosingParenKey = "break_method_calls_indent_closing_parenthesis";
		public static bool BreakMethodCallsIndentClosingParen
		{
			get
			{
				return SettingsStore.GetBool(BreakMethodCallsIndentClosingParenKey, true);
			}
			set
			{
				SettingsStore.SetBool(BreakMethodCallsIndentClosingParenKey, value);
			}
		}

		private const string BreakMethodCallsMaxCharsPerLineKey = "break_method_calls_maximum_characters_per_line";
		/// <summary>
		/// Same dual use as the declaration limit: the line length to exceed and the packing width
		/// for arguments; 30 for every target.
		/// </summary>
		public static int BreakMethodCallsMaxCharsPerLine
		{
			get
			{
				return SettingsStore.GetInt(BreakMethodCallsMaxCharsPerLineKey, 30);
			}
			set
			{
				SettingsStore.SetInt(BreakMethodCallsMaxCharsPerLineKey, value);
			}
		}

		private const string BreakMethodCallsMinimumItemsKey = "break_method_calls_minimum_items";
		/// <summary>
		/// Fewest arguments a call needs to be broken; one argument never is, since more than one
		/// is also required.
		/// </summary>
		public static int BreakMethodCallsMinimumItems
		{
			get
			{
				return SettingsStore.GetInt(BreakMethodCallsMinimumItemsKey, 2);
			}
			set
			{
				SettingsStore.SetInt(BreakMethodCallsMinimumItemsKey, value);
			}
		}

		/// <summary>
		/// Call preview; VB and Python share a sample without a trailing semicolon, while other
		/// targets end it with ';'.
		/// </summary>
		public static string PreviewMethodCall(bool _break, bool itemOnNewLine, bool closerOnNewLine, bool indentCloser, int minimumItems, int maximumCharsPerLine)
		{
			string source;
			if (App.TargetIsVB || App.TargetIsPython)
			{
				source = "method(methodArgumentOne, methodArgumentTwo)";
			}
			else
			{
				source = "method(methodArgumentOne, methodArgumentTwo);";
			}
			System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>() {source};
			bool oldBreak = BreakMethodCalls;
			bool oldItemOnNewLine = BreakMethodCallsFirstItemOnNewLine;
			bool oldCloserOnNewLine = BreakMethodCallsClosingParenOnNewLine;
			bool oldIndentCloser = BreakMethodCallsIndentClosingParen;
			int oldMinimumItems = BreakMethodCallsMinimumItems;
			int oldMaximumCharsPerLine = BreakMethodCallsMaxCharsPerLine;
			BreakMethodCalls = _break;
			BreakMethodCallsFirstItemOnNewLine = itemOnNewLine;
			BreakMethodCallsClosingParenOnNewLine = closerOnNewLine;
			BreakMethodCallsIndentClosingParen = indentCloser;
			BreakMethodCallsMinimumItems = minimumItems;
			BreakMethodCallsMaxCharsPerLine = maximumCharsPerLine;
			BreakLine(ref source, lines, 0);
			string preview = source;
			for (int I = 1; I < lines.Count; I++)
			{
				preview += "\r\n" + lines[I];
			}
			BreakMethodCalls = oldBreak;
			BreakMethodCallsFirstItemOnNewLine = oldItemOnNewLine;
			BreakMethodCallsClosingParenOnNewLine = oldCloserOnNewLine;
			BreakMethodCallsIndentClosingParen = oldIndentCloser;
			BreakMethodCallsMinimumItems = oldMinimumItems;
			BreakMethodCallsMaxCharsPerLine = oldMaximumCharsPerLine;
			return preview;
		}

		/// <summary>
		/// Breaks one line in place: mid is rewritten into the first output line and continuation
		/// lines are inserted into lines after offset. Each pass takes mid as the previous pass
		/// left it, and each starts inserting at offset + 1, so lines a later pass adds land ahead
		/// of those an earlier pass added, right after the shortened first line.
		/// </summary>
		internal static void BreakLine(ref string mid, System.Collections.Generic.List<string> lines, int offset)
		{
			// Decided from the line before any pass rewrites it: a Python def line goes to
			// declaration breaking and is kept out of call breaking, while other Python lines go
			// only to call breaking.
			bool isPythonDef = App.TargetIsPython && mid.TrimStart().StartsWith("def ", StringComparison.Ordinal);
			BreakControlStructureLine(ref mid, lines, offset);
			BreakMethodDeclarationLine(ref mid, lines, offset, isPythonDef);
			BreakMethodCallLine(ref mid, lines, offset, isPythonDef);
			BreakStringConcatenationLine(ref mid, lines, offset);
		}

		/// <summary>
		/// Splits an if, elif or while condition at top-level 'and'/'or' words. The condition is
		/// first wrapped in parentheses; mid then becomes the head of the condition, and the
		/// remaining conditions are inserted after offset, the last one carrying the closing "):".
		/// </summary>
		private static void BreakControlStructureLine(ref string mid, System.Collections.Generic.List<string> lines, int offset)
		{
			int index = offset;
			if (BreakControlStructures)
			{
				// The length test uses the line as received, before the parenthesis wrapping below
				// lengthens it.
				bool lengthMet = mid.Length >= BreakControlStructuresMinimumLineLength;
				// With RequireBoth set, a short line stops here; without it every line goes on and
				// the length only counts in the final decision.
				if (!BreakControlStructuresRequireBoth || lengthMet)
				{
					// Plain substring filter: the letters also match inside longer words, and the
					// word searches below then find the actual operators.
					if (mid.Contains("and") || mid.Contains("or"))
					{
						bool isIf = TextParser.StartsWithKeyword(mid, 0, "if ", true, false, true);
						if (isIf)
						{
							int ifIndex = StringHelper.IndexOfOrdinal(mid, "if ");
							// Example: "if a and b:" becomes "if (a and b):"; text before "if " is
							// kept, only trailing ':' characters are removed, and "):" is always
							// appended.
							mid = mid.Substring(0, ifIndex) + "if (" + mid.Substring(ifIndex + "if ".Length).TrimEnd(':') + "):";
						}
						// elif and while are only tested when no earlier keyword matched, so at
						// most one rewrite is applied.
						bool isElseIf = !isIf && TextParser.StartsWithKeyword(mid, 0, "elif ", true, false, true);
						if (isElseIf)
						{
							int ifIndex = StringHelper.IndexOfOrdinal(mid, "elif ");
							mid = mid.Substring(0, ifIndex) + "elif (" + mid.Substring(ifIndex + "elif ".Length).TrimEnd(':') + "):";
						}
						bool isWhile = !isIf && !isElseIf && TextParser.StartsWithKeyword(mid, 0, "while ", true, false, true);
						if (isWhile)
						{
							int ifIndex = StringHelper.IndexOfOrdinal(mid, "while ");
							mid = mid.Substring(0, ifIndex) + "while (" + mid.Substring(ifIndex + "while ".Length).TrimEnd(':') + "):";
						}
						if (isIf || isElseIf || isWhile)
						{
							// The first '(' in the rewritten line anchors the split; if no
							// matching close bracket is found the pass returns, and mid keeps the
							// parentheses added above.
							int openIndex = mid.IndexOf('(');
							if (BracketHelper.FindClosingBracket(mid, openIndex) == -1)
							{
								return;
							}
							System.Collections.Generic.List<string> conditions = new System.Collections.Generic.List<string>();
							// operatorIndex and operatorStr track the last accepted operator;
							// conditionCount starts at 1 because n top-level operators separate n
							// + 1 conditions.
							int operatorIndex = 0;
							string operatorStr = "";
							int conditionCount = 1;
							// indentStr becomes the new first line once a break is applied; indent
							// is the line's leading whitespace, placed before every continuation
							// line.
							string indentStr = "";
							string indent = TextParser.GetLeadingWhitespace(mid);
							int nextIndex = 0;
							string nextOperator = "";
							while (true)
							{
								// Checked on every loop iteration, so a cancelled conversion stops
								// even on a line with many operators.
								if (App.CancelRequested)
								{
									return;
								}
								// Both words are searched from just after the previous operator
								// and the earlier hit wins; when neither is found the scan ends.
								int nextAndIndex = TextParser.IndexOfWord(mid, "and", nextIndex + 1, true);
								int nextOrIndex = TextParser.IndexOfWord(mid, "or", nextIndex + 1, true);
								if (nextAndIndex > -1 && (nextOrIndex == -1 || nextAndIndex < nextOrIndex))
								{
									nextIndex = nextAndIndex;
									nextOperator = "and";
								}
								else if (nextOrIndex > -1 && (nextAndIndex == -1 || nextOrIndex < nextAndIndex))
								{
									nextIndex = nextOrIndex;
									nextOperator = "or";
								}
								else
								{
									break;
								}
								// Only operators at a bracket depth of 1 or less split the
								// condition; deeper ones stay inside their condition's text and
								// are not counted.
								if (BracketHelper.BracketDepth(mid, nextIndex) <= 1)
								{
									conditionCount++;
									// The first accepted operator fixes the first line instead of
									// queuing a condition, except with FirstConditionOnNewLine,
									// where the first line ends at '(' and the first condition is
									// queued here.
									if (conditionCount == 2)
									{
										if (BreakControlStructuresFirstConditionOnNewLine)
										{
											indentStr = mid.Substring(0, openIndex + 1);
											if (BreakControlStructuresLogicalOpsAtStart)
											{
												conditions.Add(indent + Indentation.IndentString + mid.Substring(openIndex + 1, nextIndex - openIndex - 1).TrimEnd());
											}
											else
											{
												conditions.Add(indent + Indentation.IndentString + mid.Substring(openIndex + 1, nextIndex + nextOperator.Length - openIndex - 1).TrimStart().TrimEnd());
											}
										}
										else if (BreakControlStructuresLogicalOpsAtStart)
										{
											// Operator at start: the first line ends with the
											// first condition with trailing spaces removed, e.g.
											// "if (a" for "if (a and b and c):".
											indentStr = mid.Substring(0, nextIndex).TrimEnd();
										}
										else
										{
											// Operator at end: the first line keeps the operator,
											// e.g. "if (a and".
											indentStr = mid.Substring(0, nextIndex + nextOperator.Length);
										}
									}
									else if (BreakControlStructuresLogicalOpsAtStart)
									{
										// Middle condition with the operator leading: from the
										// previous operator up to the character before the next
										// one, trimmed at the end; in "if (a and b and c):" this
										// is "and b".
										conditions.Add(indent + Indentation.IndentString + mid.Substring(operatorIndex, nextIndex - operatorIndex - 1).TrimEnd());
									}
									else
									{
										// Middle condition with the operator trailing: from just
										// after the previous operator through the next operator
										// plus one more character, then trimmed, giving "b and" in
										// the same example.
										conditions.Add(indent + Indentation.IndentString + mid.Substring(operatorIndex + operatorStr.Length, 1 + nextIndex + nextOperator.Length - (operatorIndex + operatorStr.Length)).TrimStart().TrimEnd());
									}
									operatorIndex = nextIndex;
									operatorStr = nextOperator;
								}
							}
							// With RequireBoth, length and count must both hold; otherwise a long
							// line breaks with two or more conditions and a short one only when
							// the count reaches the minimum. For example, with RequireBoth false
							// and a minimum of 3, a short line with two conditions stays whole
							// while a long one breaks. When nothing is broken, mid keeps the added
							// parentheses and lines is not touched.
							if (BreakControlStructuresRequireBoth && lengthMet && conditionCount >= BreakControlStructuresMinimumConditions || !BreakControlStructuresRequireBoth && (lengthMet && conditionCount > 1 || conditionCount >= BreakControlStructuresMinimumConditions))
							{
								// Queued conditions go in order right after offset; index keeps
								// advancing so the last condition and the closing line follow
								// them.
								foreach (string condition in conditions)
								{
									index++;
									lines.Insert(index, condition);
								}
								string lastCondition;
								if (BreakControlStructuresLogicalOpsAtStart)
								{
									// Everything after the last accepted operator forms the last
									// condition: with the operator at start it begins with that
									// operator, otherwise it starts after it and is trimmed.
									lastCondition = indent + Indentation.IndentString + mid.Substring(operatorIndex);
								}
								else
								{
									lastCondition = indent + Indentation.IndentString + mid.Substring(operatorIndex + operatorStr.Length).TrimStart().TrimEnd();
								}
								// Strips the "):" added by the wrap, cutting at the last ')', so
								// it can be re-added on this line or on a line of its own below.
								if (StringHelper.EndsWithOrdinal(StringHelper.TrimWhitespace(lastCondition), "):"))
								{
									int closeIndex = lastCondition.LastIndexOf(')');
									lastCondition = lastCondition.Substring(0, closeIndex);
								}
								// mid shrinks to the head chosen when the second condition was
								// found; continuing the example with the operator at start, the
								// output is "if (a", then "and b" and "and c):", each indented by
								// indent plus IndentString.
								mid = indentStr;
								if (BreakControlStructuresClosingParenOnNewLine)
								{
									index++;
									lines.Insert(index, lastCondition);
									index++;
									// The closing line is indent, optionally one IndentString,
									// then "):".
									lines.Insert(index, indent + (BreakControlStructuresIndentClosingParen ? Indentation.IndentString : "") + "):");
								}
								else
								{
									index++;
									lines.Insert(index, lastCondition + "):");
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Breaks parameter lists in declarations longer than
		/// BreakMethodDeclarationsMaxCharsPerLine. Each '(' outside strings is tried from left to
		/// right, and a list is broken only when its first item passes IsParameterDeclaration (or
		/// the line is a Python def) and it has at least two items and at least the configured
		/// minimum. Parameters are packed greedily onto continuation lines, each holding at most
		/// the limit in parameter text unless one parameter alone is longer.
		/// </summary>
		private static void BreakMethodDeclarationLine(ref string mid, System.Collections.Generic.List<string> lines, int offset, bool isPythonDef)
		{
			// The length test uses the line as this pass receives it, which the control-structure
			// pass may already have shortened, and requires strictly more than the limit.
			if (BreakMethodDeclarations && mid.Length > BreakMethodDeclarationsMaxCharsPerLine)
			{
				int index = -1;
				while ((index = TextParser.IndexOfCharOutsideStrings(mid, '(', index + 1)) > -1)
				{
					if (App.CancelRequested)
					{
						return;
					}
					// linesIndex restarts at offset for each '(' so lines from a later bracket are
					// inserted right after the first line, ahead of those from an earlier one.
					int linesIndex = offset;
					int closeIndex = BracketHelper.FindClosingBracket(mid, index);
					if (closeIndex > -1)
					{
						string content = BracketHelper.GetBracketContents(mid, index, closeIndex);
						if (content.Length > 0)
						{
							// Commas inside nested brackets do not split an item.
							string[] parameters = TextParser.SplitOutsideBrackets(content, ',', false);
							// Python lines are handled here only when they start with def; for
							// other targets the first item must look like a typed parameter, which
							// leaves calls to BreakMethodCallLine.
							if (isPythonDef || !App.TargetIsPython && IsParameterDeclaration(parameters[0]))
							{
								if (parameters.Length > 1 && parameters.Length >= BreakMethodDeclarationsMinimumItems)
								{
									// indentStr is the line's leading whitespace; remainder is
									// whatever follows the matching ')', such as ":" in a Python
									// def, and is appended after the closing parenthesis.
									string indentStr = TextParser.GetLeadingWhitespace(mid);
									string remainder = mid.Substring(closeIndex + 1);
									if (BreakMethodDeclarationsFirstItemOnNewLine)
									{
										// Example with limit 30 and the C-style sample: "Foo
										// parameterOne" (16 chars) plus ", Bar parameterTwo" would
										// make 34, so it is flushed as "Foo parameterOne,"; the
										// last parameter is flushed with ")" and remainder, and
										// mid becomes "void method(".
										mid = mid.Substring(0, index + 1);
										string carry = "";
										for (int I = 0; I < parameters.Length; I++)
										{
											if (carry.Length > 0)
											{
												carry += ", ";
											}
											carry += parameters[I].Trim();
											// Flush when this is the last parameter or when adding
											// the next one would exceed the limit; testing I + 1
											// >= parameters.Length first keeps parameters[I + 1]
											// in range. Only the parameter text is measured, not
											// the indentation, and a parameter longer than the
											// limit still gets a line of its own.
											if (I + 1 >= parameters.Length || (carry + ", " + parameters[I + 1].Trim()).Length > BreakMethodDeclarationsMaxCharsPerLine)
											{
												// get the next available line in the set
												linesIndex++;
												// The last chunk also closes the list, either on the
												// same line or, with ClosingParenOnNewLine, with the
												// ')' on a line of its own.
												if (I == parameters.Length - 1)
												{
													if (BreakMethodDeclarationsClosingParenOnNewLine)
													{
                                                        // In this mode Python continuation lines get two
                                                        // IndentStrings and other targets one.
                                                        if (App.TargetIsPython)
                                                        {
                                                            lines.Insert(linesIndex, indentStr + Indentation.IndentString + Indentation.IndentString + carry);
                                                        }
                                                        else
                                                        {
                                                            lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry);
                                                        }
														linesIndex++;
														if (BreakMethodDeclarationsIndentClosingParen)
														{
                                                            if (App.TargetIsPython)
                                                            {
                                                                lines.Insert(linesIndex, indentStr + Indentation.IndentString + Indentation.IndentString + ")" + remainder);
                                                            }
                                                            else
                                                            {
                                                                lines.Insert(linesIndex, indentStr + Indentation.IndentString + ")" + remainder);
                                                            }
														}
														else
														{
															lines.Insert(linesIndex, indentStr + ")" + remainder);
														}
													}
													else
													{
                                                        if (App.TargetIsPython)
                                                        {
                                                            lines.Insert(linesIndex, indentStr + Indentation.IndentString + Indentation.IndentString + carry + ")" + remainder);
                                                        }
                                                        else
                                                        {
                                                            lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry + ")" + remainder);
                                                        }
													}
												}
												else
												{
                                                    if (App.TargetIsPython)
                                                    {
                                                        lines.Insert(linesIndex, indentStr + Indentation.IndentString + Indentation.IndentString + carry + ",");
                                                    }
                                                    else
                                                    {
                                                        lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry + ",");
                                                    }
												}
												// carry is cleared only while parameters remain;
												// after the last flush nothing reads it again.
												if (I + 1 < parameters.Length)
												{
													carry = "";
												}
											}
										}
									}
									else
									{
										// The first parameter stays after '(' on the opening line.
										// For Python, continuation lines are aligned with spaces
										// to the column just after '(', e.g. 11 spaces for "def
										// method("; other targets use indentStr plus one
										// IndentString.
										string parametersIndent;
										if (App.TargetIsPython)
										{
											parametersIndent = TextParser.Repeat(mid.Substring(0, index + 1).Length, " ");
										}
										else
										{
											parametersIndent = "";
										}
										// Python sample trace with limit 20: mid becomes "def
										// method(parameterOne," and the only remaining chunk is
										// inserted as 11 spaces plus "parameterTwo):".
										mid = mid.Substring(0, index + 1) + parameters[0].Trim() + ",";
										string carry = "";
										for (int I = 1; I < parameters.Length; I++)
										{
											if (carry.Length > 0)
											{
												carry += ", ";
											}
											carry += parameters[I].Trim();
											if (I + 1 >= parameters.Length || (carry + ", " + parameters[I + 1].Trim()).Length > BreakMethodDeclarationsMaxCharsPerLine)
											{
												// get the next available line in the set
												linesIndex++;
												if (I == parameters.Length - 1)
												{
													if (BreakMethodDeclarationsClosingParenOnNewLine)
													{
														if (App.TargetIsPython)
														{
															lines.Insert(linesIndex, parametersIndent + carry);
														}
														else
														{
															lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry);
														}
														linesIndex++;
														if (BreakMethodDeclarationsIndentClosingParen)
														{
															if (App.TargetIsPython)
															{
																lines.Insert(linesIndex, parametersIndent + ")" + remainder);
															}
															else
															{
																lines.Insert(linesIndex, indentStr + Indentation.IndentString + ")" + remainder);
															}
														}
														else
														{
															// Without IndentClosingParen the ')' line starts
															// with indentStr for every target, Python included,
															// rather than with parametersIndent.
															lines.Insert(linesIndex, indentStr + ")" + remainder);
														}
													}
													else
													{
														if (App.TargetIsPython)
														{
															lines.Insert(linesIndex, parametersIndent + carry + ")" + remainder);
														}
														else
														{
															lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry + ")" + remainder);
														}
													}
												}
												else
												{
													if (App.TargetIsPython)
													{
														lines.Insert(linesIndex, parametersIndent + carry + ",");
													}
													else
													{
														lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry + ",");
													}
												}
												if (I + 1 < parameters.Length)
												{
													carry = "";
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// Breaks argument lists in calls the way BreakMethodDeclarationLine breaks parameter
		/// lists, with its own switches and limits. A bracket qualifies on a Python line that is
		/// not a def, or on other targets when its first item does not look like a parameter
		/// declaration; these tests are the negation of the declaration pass's tests. Continuation
		/// lines always use indentStr plus one IndentString; there is no column-aligned mode.
		/// </summary>
		private static void BreakMethodCallLine(ref string mid, System.Collections.Generic.List<string> lines, int offset, bool isPythonDef)
		{
			if (BreakMethodCalls && mid.Length > BreakMethodCallsMaxCharsPerLine)
			{
				int index = -1;
				while ((index = TextParser.IndexOfCharOutsideStrings(mid, '(', index + 1)) > -1)
				{
					if (App.CancelRequested)
					{
						return;
					}
					int linesIndex = offset;
					int closeIndex = BracketHelper.FindClosingBracket(mid, index);
					if (closeIndex > -1)
					{
						string content = BracketHelper.GetBracketContents(mid, index, closeIndex);
						if (content.Length > 0)
						{
							string[] arguments = TextParser.SplitOutsideBrackets(content, ',', false);
							if (App.TargetIsPython && !isPythonDef || !App.TargetIsPython && !IsParameterDeclaration(arguments[0]))
							{
								if (arguments.Length > 1 && arguments.Length >= BreakMethodCallsMinimumItems)
								{
									string indentStr = TextParser.GetLeadingWhitespace(mid);
									// remainder keeps everything after the matching ')', such as
									// the ';' of a C-style statement.
									string remainder = mid.Substring(closeIndex + 1);
									if (BreakMethodCallsFirstItemOnNewLine)
									{
										// Example with limit 30 and "method(methodArgumentOne,
										// methodArgumentTwo);": "methodArgumentOne" (17 chars)
										// plus ", methodArgumentTwo" would make 36, so each
										// argument gets its own line and the last ends with ");",
										// while mid becomes "method(".
										mid = mid.Substring(0, index + 1);
										string carry = "";
										for (int I = 0; I < arguments.Length; I++)
										{
											if (carry.Length > 0)
											{
												carry += ", ";
											}
											carry += arguments[I].Trim();
											// Same packing rule as for declarations: flush at the
											// last argument or when adding the next one would
											// exceed the limit; the I + 1 test comes first so the
											// index stays in range.
											if (I + 1 >= arguments.Length || (carry + ", " + arguments[I + 1].Trim()).Length > BreakMethodCallsMaxCharsPerLine)
											{
												// get the next available line in the set
												linesIndex++;
												if (I == arguments.Length - 1)
												{
													if (BreakMethodCallsClosingParenOnNewLine)
													{
														lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry);
														linesIndex++;
														if (BreakMethodCallsIndentClosingParen)
														{
															lines.Insert(linesIndex, indentStr + Indentation.IndentString + ")" + remainder);
														}
														else
														{
															lines.Insert(linesIndex, indentStr + ")" + remainder);
														}
													}
													else
													{
														lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry + ")" + remainder);
													}
												}
												else
												{
													lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry + ",");
												}
												if (I + 1 < arguments.Length)
												{
													carry = "";
												}
											}
										}
									}
									else
									{
										// The first argument stays on the opening line, e.g.
										// "method(methodArgumentOne,"; the rest are packed onto
										// lines indented by indentStr plus one IndentString.
										mid = mid.Substring(0, index + 1) + arguments[0].Trim() + ",";
										string carry = "";
										for (int I = 1; I < arguments.Length; I++)
										{
											if (carry.Length > 0)
											{
												carry += ", ";
											}
											carry += arguments[I].Trim();
											if (I + 1 >= arguments.Length || (carry + ", " + arguments[I + 1].Trim()).Length > BreakMethodCallsMaxCharsPerLine)
											{
												// get the next available line in the set
												linesIndex++;
												if (I == arguments.Length - 1)
												{
													if (BreakMethodCallsClosingParenOnNewLine)
													{
														lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry);
														linesIndex++;
														if (BreakMethodCallsIndentClosingParen)
														{
															lines.Insert(linesIndex, indentStr + Indentation.IndentString + ")" + remainder);
														}
														else
														{
															lines.Insert(linesIndex, indentStr + ")" + remainder);
														}
													}
													else
                                                    {
														lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry + ")" + remainder);
													}
												}
												else
                                                {
													lines.Insert(linesIndex, indentStr + Indentation.IndentString + carry + ",");
												}
												if (I + 1 < arguments.Length)
												{
													carry = "";
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Breaks a line between adjacent string literals joined by '+', writing each continuation
		/// into mid itself after an embedded CRLF rather than into lines. A continuation is the
		/// leading whitespace of mid plus IndentString plus the rest of the line, passed through
		/// TextParser.NormalizeLine. Runs of breaks made outside round brackets are then wrapped in
		/// parentheses.
		/// </summary>
		private static void BreakStringConcatenationLine(ref string mid, System.Collections.Generic.List<string> lines, int offset)
		{
			if (BreakStringConcatenation && mid.Length >= BreakStringConcatenationMinimumLineLength)
			{
				int newlocationSpot = -1;
				int linesSpot = -1;
				int newlocation = 0;
				// The first search starts at index 1, so a '+' at index 0 is never seen; a result
				// of -1, meaning no further '+', ends the loop.
				while ((newlocation = TextParser.IndexOfCharOutsideStrings(mid, '+', newlocation + 1)) > 0)
				{
					if (App.CancelRequested)
					{
						return;
					}
					// since the next character could be whitespace and the loop index ends at "+", don't go past the end of the string
					if (newlocation + 1 >= mid.Length)
					{
						break;
					}
					// Breaks only where the nearest non-whitespace characters on both sides are
					// double quotes; any other '+' only closes an open parenthesized run.
					if (TextParser.NextNonWhitespaceChar(mid, newlocation + 1) == '\"' && TextParser.PreviousNonWhitespaceChar(mid, newlocation - 1) == '\"')
					{
						int startOfLiteral = mid.LastIndexOf('\"', newlocation - 1);
						int whitespaceStart = TextParser.StartOfWhitespaceBefore(mid, startOfLiteral);
						bool insideRounder = BracketHelper.IsInsideBrackets(mid, newlocation, BracketType.Round);
						// linesSpot is recorded only at the first break of a run outside round
						// brackets; it is where '(' will be inserted, taken from
						// StartOfWhitespaceBefore at the last '"' before the operator.
						if (newlocationSpot == -1 && !insideRounder)
						{
							linesSpot = whitespaceStart;
						}
						string remainder;
						// Operator at start: the '+' begins the continuation and trailing spaces
						// are cut from the first part; otherwise the '+' stays at the end of the
						// first part and the continuation starts after it.
						if (BreakStringConcatenationOperatorAtStart)
						{
							remainder = mid.Substring(newlocation);
							mid = mid.Substring(0, newlocation).TrimEnd();
						}
						else
						{
							remainder = mid.Substring(newlocation + 1).TrimStart();
							mid = mid.Substring(0, newlocation + 1);
						}
						string spacing = TextParser.GetLeadingWhitespace(mid);
						mid = mid + "\r\n" + TextParser.NormalizeLine(spacing + Indentation.IndentString + remainder);
						// The text after the break was rebuilt, so the position is reset to the
						// first '+' at or after the old index in the new string before the loop
						// searches past it.
						newlocation = mid.IndexOf('+', newlocation);
						// newlocationSpot marks the end of the literal just moved to the new line,
						// found by TextParser.EndOfLiteral; each later break in the same run moves
						// it forward, so ')' lands after the run's last literal.
						if (!insideRounder)
						{
							int startOfNextLiteral = mid.IndexOf('\"', newlocation + 1);
							newlocationSpot = TextParser.EndOfLiteral(mid, startOfNextLiteral);
						}
					}
					else if (newlocationSpot > -1)
					{
						// A '+' that does not join two literals ends the run. ')' is inserted
						// first because it lies after linesSpot, so inserting it does not shift
						// that position; both insertions come before newlocation, which is
						// advanced once for each so the scan resumes from the same '+'.
						mid = mid.Insert(newlocationSpot + 1, ")");
						newlocation++;
						newlocationSpot = -1;
						mid = mid.Insert(linesSpot, "(");
						newlocation++;
						linesSpot = -1;
					}
				}
				// A run still open when the scan ends is closed the same way, ')' first and then
				// '('.
				if (newlocationSpot > -1)
				{
					mid = mid.Insert(newlocationSpot + 1, ")");
					mid = mid.Insert(linesSpot, "(");
				}
			}
		}

		/// <summary>
		/// Decides whether a parameter-list item declares a parameter rather than passing an
		/// argument. VB items qualify when they contain " As ". For other targets the last word
		/// must be an identifier shorter than the whole item, and the text before it, with trailing
		/// '*', '&amp;' and spaces removed for C++, then a trailing [...] and a trailing
		/// &lt;...&gt; stripped, must be a valid identifier. "Foo parameterOne" yields type "Foo"
		/// and qualifies; "methodArgumentOne" has nothing before its last word and does not.
		/// </summary>
		private static bool IsParameterDeclaration(string item)
		{
			if (App.TargetIsVB)
			{
				return StringHelper.IndexOfOrdinal(item, " As ") > -1;
			}
			string itemName = IdentifierHelper.GetLastWord(item, -1);
			// Requiring the last word to be shorter than the item rejects single-word items such
			// as a bare argument name.
			if (itemName.Length > 0 && itemName.Length < item.Length && itemName == IdentifierHelper.GetLastIdentifier(item, -1))
			{
				// The type text is everything before the last occurrence of the name, trimmed at
				// the end.
				int itemIndex = StringHelper.LastIndexOfOrdinal(item, itemName);
				string itemType = item.Substring(0, itemIndex).TrimEnd();
				if (App.TargetIsCpp)
				{
					// For C++, pointer and reference markers are stripped, so "Foo* p" is judged
					// by "Foo".
					itemType = itemType.TrimEnd('*', '&', ' ');
				}
				if (StringHelper.EndsWithChar(itemType, ']'))
				{
					int openBracket = BracketHelper.FindOpeningSquareBracket(itemType, itemType.Length - 1);
					// A '[' found at position 0 leaves the type unchanged, since nothing would
					// remain before it.
					if (openBracket > 0)
					{
						itemType = itemType.Substring(0, openBracket).TrimEnd();
					}
				}
				if (StringHelper.EndsWithChar(itemType, '>'))
				{
					int openAngle = BracketHelper.FindOpeningAngleBracket(itemType, itemType.Length - 1);
					if (openAngle > 0)
					{
						// A generic type is judged by its name alone, so "List<int> items" is
						// checked as "List"; an opening '<' at position 0 leaves the type
						// unchanged.
						itemType = itemType.Substring(0, openAngle).TrimEnd();
					}
				}
				return IdentifierHelper.IsValidIdentifier(itemType);
			}
			return false;
		}

	}
}
