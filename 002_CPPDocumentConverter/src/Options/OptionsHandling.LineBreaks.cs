// The line-breaking options of OptionsHandling, their previews, and FormatOptions, which breaks
// each converted line as they say (the final pass calls it as Options._g233._g323).
using System;
using System.Collections.Generic;

namespace Options
{
	public static partial class OptionsHandling
	{
		/// <summary>
		/// Each option below is a property over AppRegistry under its own constant key. It is read
		/// with a default that applies when nothing is stored and written back at once on set;
		/// renaming a key string makes the value saved under the old one unreachable.
		/// </summary>
		private const string BREAK_STRING_CONCATENATION = "break_string_concatenation";
		/// <summary>
		/// Turns on splitting a line at + operators that join two string literals; off by default.
		/// </summary>
		public static bool BreakStringConcatenation
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_STRING_CONCATENATION, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_STRING_CONCATENATION, value);
			}
		}

		private const string BREAK_STRING_CONCATENATION_WITH_OPERATOR_AT_START = "break_string_concatenation_with_operator_at_start";
		/// <summary>
		/// True, the default, starts the continuation line with the +; false leaves the + at the
		/// end of the first part.
		/// </summary>
		public static bool BreakStringConcatenationWithOperatorAtStart
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_STRING_CONCATENATION_WITH_OPERATOR_AT_START, true);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_STRING_CONCATENATION_WITH_OPERATOR_AT_START, value);
			}
		}

		private const string BREAK_STRING_CONCATENATION_MINIMUM_LINE_LENGTH = "break_string_concatenation_minimum_line_length";
		/// <summary>
		/// Lines shorter than this many characters, 30 by default, are not split at concatenations;
		/// the length counts the whole line, indentation included.
		/// </summary>
		public static int BreakStringConcatenationMinimumLineLength
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_STRING_CONCATENATION_MINIMUM_LINE_LENGTH, 30);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_STRING_CONCATENATION_MINIMUM_LINE_LENGTH, value);
			}
		}

		/// <summary>
		/// Builds the preview text for the concatenation options. It saves the three stored values,
		/// writes the arguments into the store, runs FormatOptions on a sample line in the current
		/// target language, joins the resulting lines with CRLF, and writes the saved values back.
		/// The store holds the preview values for the length of the call, so the restore has to
		/// follow the format call.
		/// </summary>
		public static string GetBreakStringConcatenationExample(bool breakFlag, bool opAtStartFlag, int minLength)
		{
			string strExample;
			// The sample follows the target language: & for VB, + for Python and C-like output,
			// with a terminating semicolon only for the C-like form.
			if (App.IsVB)
			{
				strExample = "test = \"literal1\" & \"literal2\" & \"literal3\" & \"literal4\" & \"literal5\"";
			}
			else if (App.IsPython)
			{
				strExample = "test = \"literal1\" + \"literal2\" + \"literal3\" + \"literal4\" + \"literal5\"";
			}
			else
			{
				strExample = "test = \"literal1\" + \"literal2\" + \"literal3\" + \"literal4\" + \"literal5\";";
			}
			// FormatOptions inserts any extra lines after index 0 of this list, while the first
			// line comes back through strExample.
			var exampleLines = new List<string>(){strExample};

			var origBreakStringConcatenation = BreakStringConcatenation;
			var origBreakStringConcatenationWithOperatorAtStart = BreakStringConcatenationWithOperatorAtStart;
			var origBreakStringConcatenationMinimumLineLength = BreakStringConcatenationMinimumLineLength;

			BreakStringConcatenation = breakFlag;
			BreakStringConcatenationWithOperatorAtStart = opAtStartFlag;
			BreakStringConcatenationMinimumLineLength = minLength;

			// For concatenation the break is written into strExample itself as an embedded CRLF
			// rather than as list entries. FormatOptions also applies the control-structure,
			// declaration and call options as currently stored, so those can reshape the preview
			// as well.
			FormatOptions(ref strExample, exampleLines, 0);

			// Entry 0 of the list still holds the unchanged sample, so it is skipped; the result
			// is the formatted first line followed by the inserted lines.
			string strExampleNew = strExample;
			for (int i = 1; i < exampleLines.Count; i++)
				strExampleNew += "\r\n" + exampleLines[i];

			// Restores the saved values so the preview leaves the stored options as they were.
			BreakStringConcatenation = origBreakStringConcatenation;
			BreakStringConcatenationWithOperatorAtStart = origBreakStringConcatenationWithOperatorAtStart;
			BreakStringConcatenationMinimumLineLength = origBreakStringConcatenationMinimumLineLength;

			return strExampleNew;
		}

		/// <summary>
		/// Master switch for splitting if, else if, while and closing do-while lines at top-level
		/// &amp;&amp; and ||; off by default.
		/// </summary>
		private const string BREAK_CONTROL_STRUCTURES = "break_control_structures";
		public static bool BreakControlStructures
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_CONTROL_STRUCTURES, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_CONTROL_STRUCTURES, value);
			}
		}

		/// <summary>
		/// True, the default, puts each operator at the start of its continuation line; false
		/// leaves it at the end of the preceding line.
		/// </summary>
		private const string BREAK_CONTROL_STRUCTURES_LOGICAL_OPS_AT_START = "break_control_structures_logical_ops_at_start";
		public static bool BreakControlStructuresLogicalOpsAtStart
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_CONTROL_STRUCTURES_LOGICAL_OPS_AT_START, true);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_CONTROL_STRUCTURES_LOGICAL_OPS_AT_START, value);
			}
		}

		/// <summary>
		/// When true the first condition also moves to its own line, leaving only the text up to
		/// the opening parenthesis on the original line.
		/// </summary>
		private const string BREAK_CONTROL_STRUCTURES_FIRST_CONDITION_ON_NEW_LINE = "break_control_structures_first_condition_on_new_line";
		public static bool BreakControlStructuresFirstConditionOnNewLine
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_CONTROL_STRUCTURES_FIRST_CONDITION_ON_NEW_LINE, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_CONTROL_STRUCTURES_FIRST_CONDITION_ON_NEW_LINE, value);
			}
		}

		/// <summary>
		/// When true the closing parenthesis gets a line of its own after the last condition.
		/// </summary>
		private const string BREAK_CONTROL_STRUCTURES_CLOSING_PARENTHESIS_ON_NEW_LINE = "break_control_structures_closing_parenthesis_on_new_line";
		public static bool BreakControlStructuresClosingParenthesisOnNewLine
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_CONTROL_STRUCTURES_CLOSING_PARENTHESIS_ON_NEW_LINE, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_CONTROL_STRUCTURES_CLOSING_PARENTHESIS_ON_NEW_LINE, value);
			}
		}

		/// <summary>
		/// Used only with the closing parenthesis on its own line: true, the default, indents it by
		/// one break-point step.
		/// </summary>
		private const string BREAK_CONTROL_STRUCTURES_INDENT_CLOSING_PARENTHESIS = "break_control_structures_indent_closing_parenthesis";
		public static bool BreakControlStructuresIndentClosingParenthesis
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_CONTROL_STRUCTURES_INDENT_CLOSING_PARENTHESIS, true);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_CONTROL_STRUCTURES_INDENT_CLOSING_PARENTHESIS, value);
			}
		}

		private const string BREAK_CONTROL_STRUCTURES_MINIMUM_CONDITIONS = "break_control_structures_minimum_conditions";
		/// <summary>
		/// Minimum number of conditions before a structure is split, counted as top-level operators
		/// plus one; 2 by default.
		/// </summary>
		public static int BreakControlStructuresMinimumConditions
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_CONTROL_STRUCTURES_MINIMUM_CONDITIONS, 2);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_CONTROL_STRUCTURES_MINIMUM_CONDITIONS, value);
			}
		}

		private const string BREAK_CONTROL_STRUCTURES_MINIMUM_LINE_LENGTH = "break_control_structures_minimum_line_length";
		/// <summary>
		/// Minimum line length, in characters including indentation, for a split; 20 by default.
		/// </summary>
		public static int BreakControlStructuresMinimumLineLength
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_CONTROL_STRUCTURES_MINIMUM_LINE_LENGTH, 20);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_CONTROL_STRUCTURES_MINIMUM_LINE_LENGTH, value);
			}
		}

		private const string BREAK_CONTROL_STRUCTURES_REQUIRE_BOTH_CONDITIONS = "break_control_structures_require_both_conditions";
		/// <summary>
		/// True, the default, requires both the length and the condition-count minimums; false lets
		/// either one suffice, as the final test in BreakLinesAroundConditionalLogicalOperators
		/// shows.
		/// </summary>
		public static bool BreakControlStructuresRequireBothConditions
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_CONTROL_STRUCTURES_REQUIRE_BOTH_CONDITIONS, true);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_CONTROL_STRUCTURES_REQUIRE_BOTH_CONDITIONS, value);
			}
		}

		/// <summary>
		/// Preview for the VB-style sample line. It saves, sets and restores four control-structure
		/// options around FormatOptions, in the same order as the concatenation preview, with
		/// firstConditionFlag written to BreakControlStructuresLogicalOpsAtStart.
		/// </summary>
		public static string GetBreakControlStructuresExample(bool breakFlag, bool firstConditionFlag, int minConditions, int minLength)
		{
			string strExample = "If One AndAlso Two Then";
			var exampleLines = new List<string>(){strExample};

			var origBreakControlStructures = BreakControlStructures;
			var origBreakControlStructuresLogicalOpsAtStart = BreakControlStructuresLogicalOpsAtStart;
			var origBreakControlStructuresMinimumConditions = BreakControlStructuresMinimumConditions;
			var origBreakControlStructuresMinimumLineLength = BreakControlStructuresMinimumLineLength;

			BreakControlStructures = breakFlag;
			BreakControlStructuresLogicalOpsAtStart = firstConditionFlag;
			BreakControlStructuresMinimumConditions = minConditions;
			BreakControlStructuresMinimumLineLength = minLength;

			FormatOptions(ref strExample, exampleLines, 0);

			string strExampleNew = strExample;
			for (int i = 1; i < exampleLines.Count; i++)
				strExampleNew += "\r\n" + exampleLines[i];

			BreakControlStructures = origBreakControlStructures;
			BreakControlStructuresLogicalOpsAtStart = origBreakControlStructuresLogicalOpsAtStart;
			BreakControlStructuresMinimumConditions = origBreakControlStructuresMinimumConditions;
			BreakControlStructuresMinimumLineLength = origBreakControlStructuresMinimumLineLength;

			return strExampleNew;
		}

		/// <summary>
		/// Preview for the Python sample. It saves seven control-structure values, all but
		/// RequireBothConditions, stores the seven arguments into the properties in the order
		/// assigned below, formats, and then restores the saved values.
		/// </summary>
		public static string GetBreakControlStructuresExamplePython(bool breakFlag, bool firstConditionFlag, bool closingPFlag, bool indentCPFlag, bool requireBothCondFlag, int minConditions, int minLength)
		{
			string strExample = "if condition1 and condition2:";
			var exampleLines = new List<string>(){strExample};

			var origBreakControlStructures = BreakControlStructures;
			var origBreakControlStructuresLogicalOpsAtStart = BreakControlStructuresLogicalOpsAtStart;
			var origBreakControlStructuresFirstConditionOnNewLine = BreakControlStructuresFirstConditionOnNewLine;
			var origBreakControlStructuresClosingPOnNewLine = BreakControlStructuresClosingParenthesisOnNewLine;
			var origBreakControlStructuresIndentClosingP = BreakControlStructuresIndentClosingParenthesis;
			var origBreakControlStructuresMinimumConditions = BreakControlStructuresMinimumConditions;
			var origBreakControlStructuresMinimumLineLength = BreakControlStructuresMinimumLineLength;

			BreakControlStructures = breakFlag;
			BreakControlStructuresLogicalOpsAtStart = firstConditionFlag;
			BreakControlStructuresFirstConditionOnNewLine = closingPFlag;
			BreakControlStructuresClosingParenthesisOnNewLine = indentCPFlag;
			BreakControlStructuresIndentClosingParenthesis = requireBothCondFlag;
			BreakControlStructuresMinimumConditions = minConditions;
			BreakControlStructuresMinimumLineLength = minLength;

			FormatOptions(ref strExample, exampleLines, 0);

			string strExampleNew = strExample;
			for (int i = 1; i < exampleLines.Count; i++)
				strExampleNew += "\r\n" + exampleLines[i];

			BreakControlStructures = origBreakControlStructures;
			BreakControlStructuresLogicalOpsAtStart = origBreakControlStructuresLogicalOpsAtStart;
			BreakControlStructuresFirstConditionOnNewLine = origBreakControlStructuresFirstConditionOnNewLine;
			BreakControlStructuresClosingParenthesisOnNewLine = origBreakControlStructuresClosingPOnNewLine;
			BreakControlStructuresIndentClosingParenthesis = origBreakControlStructuresIndentClosingP;
			BreakControlStructuresMinimumConditions = origBreakControlStructuresMinimumConditions;
			BreakControlStructuresMinimumLineLength = origBreakControlStructuresMinimumLineLength;

			return strExampleNew;
		}

		/// <summary>
		/// Same pattern for the C# sample, which has one top-level &amp;&amp; and so two
		/// conditions, enough for the default minimum of 2; at 29 characters it passes any length
		/// minimum up to 29.
		/// </summary>
		public static string GetBreakControlStructuresExampleCS(bool breakFlag, bool firstConditionFlag, bool closingPFlag, bool indentCPFlag, bool requireBothCondFlag, int minConditions, int minLength)
		{
			string strExample = "if (condition1 && condition2)";
			var exampleLines = new List<string>(){strExample};

			var origBreakControlStructures = BreakControlStructures;
			var origBreakControlStructuresLogicalOpsAtStart = BreakControlStructuresLogicalOpsAtStart;
			var origBreakControlStructuresFirstConditionOnNewLine = BreakControlStructuresFirstConditionOnNewLine;
			var origBreakControlStructuresClosingPOnNewLine = BreakControlStructuresClosingParenthesisOnNewLine;
			var origBreakControlStructuresIndentClosingP = BreakControlStructuresIndentClosingParenthesis;
			var origBreakControlStructuresMinimumConditions = BreakControlStructuresMinimumConditions;
			var origBreakControlStructuresMinimumLineLength = BreakControlStructuresMinimumLineLength;

			BreakControlStructures = breakFlag;
			BreakControlStructuresLogicalOpsAtStart = firstConditionFlag;
			BreakControlStructuresFirstConditionOnNewLine = closingPFlag;
			BreakControlStructuresClosingParenthesisOnNewLine = indentCPFlag;
			BreakControlStructuresIndentClosingParenthesis = requireBothCondFlag;
			BreakControlStructuresMinimumConditions = minConditions;
			BreakControlStructuresMinimumLineLength = minLength;

			FormatOptions(ref strExample, exampleLines, 0);

			string strExampleNew = strExample;
			for (int i = 1; i < exampleLines.Count; i++)
				strExampleNew += "\r\n" + exampleLines[i];

			BreakControlStructures = origBreakControlStructures;
			BreakControlStructuresLogicalOpsAtStart = origBreakControlStructuresLogicalOpsAtStart;
			BreakControlStructuresFirstConditionOnNewLine = origBreakControlStructuresFirstConditionOnNewLine;
			BreakControlStructuresClosingParenthesisOnNewLine = origBreakControlStructuresClosingPOnNewLine;
			BreakControlStructuresIndentClosingParenthesis = origBreakControlStructuresIndentClosingP;
			BreakControlStructuresMinimumConditions = origBreakControlStructuresMinimumConditions;
			BreakControlStructuresMinimumLineLength = origBreakControlStructuresMinimumLineLength;

			return strExampleNew;
		}

		/// <summary>
		/// Master switch for splitting a method declaration's parameter list over several lines;
		/// off by default.
		/// </summary>
		private const string BREAK_METHOD_DECLARATIONS_ON_PARAMS = "break_method_declarations_on_parameters";
		public static bool BreakMethodDeclarationsOnParams
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_METHOD_DECLARATIONS_ON_PARAMS, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_DECLARATIONS_ON_PARAMS, value);
			}
		}

		private const string BREAK_METHOD_DECLARATIONS_FIRST_ITEM_ON_NEW_LINE = "break_method_declarations_first_item_on_new_line";
		/// <summary>
		/// When true every parameter moves below the line that holds the opening parenthesis; when
		/// false the first parameter stays on that line.
		/// </summary>
		public static bool BreakMethodDeclarationsFirstParamOnNewLine
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_METHOD_DECLARATIONS_FIRST_ITEM_ON_NEW_LINE, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_DECLARATIONS_FIRST_ITEM_ON_NEW_LINE, value);
			}
		}

		private const string BREAK_METHOD_DECLARATIONS_CLOSING_PARENTHESIS_ON_NEW_LINE = "break_method_declarations_closing_parenthesis_on_new_line";
		/// <summary>
		/// When true the closing parenthesis, together with whatever followed it, goes on a line of
		/// its own.
		/// </summary>
		public static bool BreakMethodDeclarationsClosingParenthesisOnNewLine
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_METHOD_DECLARATIONS_CLOSING_PARENTHESIS_ON_NEW_LINE, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_DECLARATIONS_CLOSING_PARENTHESIS_ON_NEW_LINE, value);
			}
		}

		private const string BREAK_METHOD_DECLARATIONS_INDENT_CLOSING_PARENTHESIS = "break_method_declarations_indent_closing_parenthesis";
		/// <summary>
		/// With the closing parenthesis on its own line, true, the default, indents it one
		/// break-point step; false aligns it with the declaration's own indentation.
		/// </summary>
		public static bool BreakMethodDeclarationsIndentClosingParenthesis
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_METHOD_DECLARATIONS_INDENT_CLOSING_PARENTHESIS, true);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_DECLARATIONS_INDENT_CLOSING_PARENTHESIS, value);
			}
		}

		private const string BREAK_METHOD_DECLARATIONS_MAXIMUM_CHARACTERS_PER_LINE = "break_method_declarations_maximum_characters_per_line";
		/// <summary>
		/// Serves two roles: a line must be longer than this to be split, and parameters are packed
		/// onto each continuation line while the packed text stays within it. The default is 20 for
		/// Python output and 30 otherwise; the setter stores one value for every language.
		/// </summary>
		public static int BreakMethodDeclarationsMaximumCharactersPerLine
		{
			get
			{
				if (App.IsPython)
					return AppRegistry.GetRegistryValue(BREAK_METHOD_DECLARATIONS_MAXIMUM_CHARACTERS_PER_LINE, 20);
				else
					return AppRegistry.GetRegistryValue(BREAK_METHOD_DECLARATIONS_MAXIMUM_CHARACTERS_PER_LINE, 30);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_DECLARATIONS_MAXIMUM_CHARACTERS_PER_LINE, value);
			}
		}

		private const string BREAK_METHOD_DECLARATIONS_MINIMUM_ITEMS = "break_method_declarations_minimum_items";
		/// <summary>
		/// Minimum parameter count for a split, 2 by default; a list with a single parameter is
		/// never split, whatever this value says.
		/// </summary>
		public static int BreakMethodDeclarationsMinimumParameters
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_METHOD_DECLARATIONS_MINIMUM_ITEMS, 2);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_DECLARATIONS_MINIMUM_ITEMS, value);
			}
		}

		/// <summary>
		/// Preview for declarations: the sample is a VB Sub, a Python def or a C-like void method,
		/// and minLength is stored as the maximum characters per line.
		/// </summary>
		public static string GetBreakMethodDeclarationsExample(bool breakFlag, bool firstItemFlag, bool closingPFlag, bool indentCPFlag, int minItems, int minLength)
		{
			string strExample;
			if (App.IsVB)
			{
				strExample = "Sub method(parameterOne As Foo, parameterTwo As Bar)";
			}
			else if (App.IsPython)
			{
				strExample = "def method(parameterOne, parameterTwo):";
			}
			else
			{
				strExample = "void method(Foo parameterOne, Bar parameterTwo)";
			}
			var exampleLines = new List<string>(){strExample};

			var origBreakMethodDeclarationsOnParameters = BreakMethodDeclarationsOnParams;
			var origBreakMethodDeclarationsFirstItemOnNewLine = BreakMethodDeclarationsFirstParamOnNewLine;
			var origBreakMethodDeclarationsClosingParenthesisOnNewLine = BreakMethodDeclarationsClosingParenthesisOnNewLine;
			var origBreakMethodDeclarationsIndentClosingParenthesis = BreakMethodDeclarationsIndentClosingParenthesis;
			var origBreakMethodDeclarationsMinimumItems = BreakMethodDeclarationsMinimumParameters;
			var origBreakMethodDeclarationsMaximumCharactersPerLine = BreakMethodDeclarationsMaximumCharactersPerLine;

			BreakMethodDeclarationsOnParams = breakFlag;
			BreakMethodDeclarationsFirstParamOnNewLine = firstItemFlag;
			BreakMethodDeclarationsClosingParenthesisOnNewLine = closingPFlag;
			BreakMethodDeclarationsIndentClosingParenthesis = indentCPFlag;
			BreakMethodDeclarationsMinimumParameters = minItems;
			BreakMethodDeclarationsMaximumCharactersPerLine = minLength;

			FormatOptions(ref strExample, exampleLines, 0);

			string strExampleNew = strExample;
			for (int i = 1; i < exampleLines.Count; i++)
				strExampleNew += "\r\n" + exampleLines[i];

			BreakMethodDeclarationsOnParams = origBreakMethodDeclarationsOnParameters;
			BreakMethodDeclarationsFirstParamOnNewLine = origBreakMethodDeclarationsFirstItemOnNewLine;
			BreakMethodDeclarationsClosingParenthesisOnNewLine = origBreakMethodDeclarationsClosingParenthesisOnNewLine;
			BreakMethodDeclarationsIndentClosingParenthesis = origBreakMethodDeclarationsIndentClosingParenthesis;
			BreakMethodDeclarationsMinimumParameters = origBreakMethodDeclarationsMinimumItems;
			BreakMethodDeclarationsMaximumCharactersPerLine = origBreakMethodDeclarationsMaximumCharactersPerLine;

			return strExampleNew;
		}

		private const string BREAK_METHOD_CALLS_ON_ARGUMENTS = "break_method_calls_on_arguments";
		/// <summary>
		/// Master switch for splitting a call's argument list; off by default. Lists judged to be
		/// declarations are left to the parameter options.
		/// </summary>
		public static bool BreakMethodCallsOnArgs
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_METHOD_CALLS_ON_ARGUMENTS, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_CALLS_ON_ARGUMENTS, value);
			}
		}

		private const string BREAK_METHOD_CALLS_FIRST_ITEM_ON_NEW_LINE = "break_method_calls_first_item_on_new_line";
		/// <summary>
		/// When true every argument moves below the opening parenthesis; when false the first
		/// argument stays on that line.
		/// </summary>
		public static bool BreakMethodCallsFirstArgOnNewLine
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_METHOD_CALLS_FIRST_ITEM_ON_NEW_LINE, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_CALLS_FIRST_ITEM_ON_NEW_LINE, value);
			}
		}

		private const string BREAK_METHOD_CALLS_CLOSING_PARENTHESIS_ON_NEW_LINE = "break_method_calls_closing_parenthesis_on_new_line";
		/// <summary>
		/// When true the closing parenthesis and the rest of the line follow on a separate line.
		/// </summary>
		public static bool BreakMethodCallsClosingParenthesisOnNewLine
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_METHOD_CALLS_CLOSING_PARENTHESIS_ON_NEW_LINE, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_CALLS_CLOSING_PARENTHESIS_ON_NEW_LINE, value);
			}
		}

		private const string BREAK_METHOD_CALLS_INDENT_CLOSING_PARENTHESIS = "break_method_calls_indent_closing_parenthesis";
		/// <summary>
		/// With the closing parenthesis on its own line, true, the default, indents it one
		/// break-point step.
		/// </summary>
		public static bool BreakMethodCallsIndentClosingParenthesis
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_METHOD_CALLS_INDENT_CLOSING_PARENTHESIS, true);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_CALLS_INDENT_CLOSING_PARENTHESIS, value);
			}
		}

		private const string BREAK_METHOD_CALLS_MAXIMUM_CHARACTERS_PER_LINE = "break_method_calls_maximum_characters_per_line";
		/// <summary>
		/// Like the declaration limit, this is both the minimum line length for a split and the
		/// packing width for argument lines; 30 for every language.
		/// </summary>
		public static int BreakMethodCallsMaximumCharactersPerLine
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_METHOD_CALLS_MAXIMUM_CHARACTERS_PER_LINE, 30);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_CALLS_MAXIMUM_CHARACTERS_PER_LINE, value);
			}
		}

		private const string BREAK_METHOD_CALLS_MINIMUM_ITEMS = "break_method_calls_minimum_items";
		/// <summary>
		/// Minimum argument count for a split, 2 by default; a single argument is never split off.
		/// </summary>
		public static int BreakMethodCallsMinimumArgs
		{
			get
			{
				return AppRegistry.GetRegistryValue(BREAK_METHOD_CALLS_MINIMUM_ITEMS, 2);
			}
			set
			{
				AppRegistry.SetRegistryValue(BREAK_METHOD_CALLS_MINIMUM_ITEMS, value);
			}
		}

		/// <summary>
		/// Preview for calls: the sample ends with a semicolon except for VB and Python, and
		/// minLength is stored as the maximum characters per line.
		/// </summary>
		public static string GetBreakMethodCallsExample(bool breakFlag, bool firstItemFlag, bool closingPFlag, bool indentCPFlag, int minItems, int minLength)
		{
			string strExample;
			if (App.IsVB || App.IsPython)
				strExample = "method(methodArgumentOne, methodArgumentTwo)";
			else
				strExample = "method(methodArgumentOne, methodArgumentTwo);";
			var exampleLines = new List<string>(){strExample};

			var origBreakMethodCallsOnArguments = BreakMethodCallsOnArgs;
			var origBreakMethodCallsFirstArgOnNewLine = BreakMethodCallsFirstArgOnNewLine;
			var origBreakMethodCallsClosingParenthesisOnNewLine = BreakMethodCallsClosingParenthesisOnNewLine;
			var origBreakMethodCallsIndentClosingParenthesis = BreakMethodCallsIndentClosingParenthesis;
			var origBreakMethodCallsMinimumArgs = BreakMethodCallsMinimumArgs;
			var origBreakMethodCallsMaximumCharactersPerLine = BreakMethodCallsMaximumCharactersPerLine;

			BreakMethodCallsOnArgs = breakFlag;
			BreakMethodCallsFirstArgOnNewLine = firstItemFlag;
			BreakMethodCallsClosingParenthesisOnNewLine = closingPFlag;
			BreakMethodCallsIndentClosingParenthesis = indentCPFlag;
			BreakMethodCallsMinimumArgs = minItems;
			BreakMethodCallsMaximumCharactersPerLine = minLength;

			FormatOptions(ref strExample, exampleLines, 0);

			string strExampleNew = strExample;
			for (int i = 1; i < exampleLines.Count; i++)
				strExampleNew += "\r\n" + exampleLines[i];

			BreakMethodCallsOnArgs = origBreakMethodCallsOnArguments;
			BreakMethodCallsFirstArgOnNewLine = origBreakMethodCallsFirstArgOnNewLine;
			BreakMethodCallsClosingParenthesisOnNewLine = origBreakMethodCallsClosingParenthesisOnNewLine;
			BreakMethodCallsIndentClosingParenthesis = origBreakMethodCallsIndentClosingParenthesis;
			BreakMethodCallsMinimumArgs = origBreakMethodCallsMinimumArgs;
			BreakMethodCallsMaximumCharactersPerLine = origBreakMethodCallsMaximumCharactersPerLine;

			return strExampleNew;
		}

		/// <summary>
		/// Applies the four kinds of break to lineOfCode, the line at position idx of lineList, in
		/// a fixed order: conditions, declaration parameters, call arguments, string concatenation.
		/// Each step shortens lineOfCode in place and inserts its continuation lines into lineList
		/// starting at idx + 1, except concatenation, which embeds CRLF and the continuation in
		/// lineOfCode itself. The first line comes back only through lineOfCode; lineList[idx] is
		/// not updated here, and each later step sees the line as the earlier steps left it.
		/// </summary>
		internal static void FormatOptions(ref string lineOfCode, List<string> lineList, int idx)
		{
			bool isPythonDefStatement = App.IsPython && lineOfCode.TrimStart().StartsWith("def "); // must test before breaking into multiple lines.

			BreakLinesAroundConditionalLogicalOperators(ref lineOfCode, lineList, idx);
			BreakLinesAroundParams(ref lineOfCode, lineList, idx, isPythonDefStatement);
			BreakLinesAroundArguments(ref lineOfCode, lineList, idx, isPythonDefStatement);
			BreakLinesAroundStringConcatenationOperators(ref lineOfCode, lineList, idx);
		}

		/// <summary>
		/// Splits an if, else if, while or closing do-while line at &amp;&amp; and || operators
		/// inside the condition. Worked example with the defaults (operators at start, first
		/// condition kept, minimums 20 and 2) on "if (condition1 &amp;&amp; condition2)": the
		/// &amp;&amp; at index 15 is the only top-level operator, cnt becomes 2, the first line
		/// becomes "if (condition1", and one line, made of the indentation, a break-point step and
		/// "&amp;&amp; condition2)", is inserted after idx.
		/// </summary>
		private static void BreakLinesAroundConditionalLogicalOperators(ref string lineOfCode, List<string> lineList, int idx)
		{
			// j is the insertion point; each inserted line goes one position past the previous
			// one, so the pieces keep their order after idx.
			int j = idx;
			if (BreakControlStructures)
			{
				bool lineLongEnough = lineOfCode.Length >= BreakControlStructuresMinimumLineLength;
				// With both conditions required, a short line stops here; otherwise the count test
				// at the end may still allow the split.
				if (lineLongEnough || !BreakControlStructuresRequireBothConditions)
				{
					if (lineOfCode.Contains("&&") || lineOfCode.Contains("||"))
					{
						var strNoSpaces = lineOfCode.Trim().Replace(" ", "");
						// The indentation (tabs too) and the spaces are removed only for this
						// keyword test, so "else  if (" and "}while(" both match. Every index used later refers to the original
						// lineOfCode, with its spaces kept.
						if (strNoSpaces.StartsWith("if(") || strNoSpaces.StartsWith("elseif(") || strNoSpaces.StartsWith("while(") || strNoSpaces.StartsWith("}while("))
						{
							// The first '(' on the line is taken as the start of the condition; a
							// "} while (" line has its brace before it, so that still holds.
							var strCondtionsStart = lineOfCode.IndexOf('(');
							if (CodeConversion.GetMatchingBracket(lineOfCode, strCondtionsStart) == -1)
								return; // don't try to format across multiple lines.

							// A closing do-while line starts with '}' and ends with ';', and both
							// are handled separately below.
							var doWhileFlag = strNoSpaces.StartsWith("}while(");

							var lineListToInsert = new List<string>();
							var previousOperator = 0;
							// cnt counts conditions: it starts at 1 and grows by one per top-level
							// operator, so n operators give n + 1 conditions.
							int cnt = 1;
							var preSpace1 = "";
							var preSpace2 = "";

							// preSpace2 is the line's original indentation; every continuation
							// line starts with it plus one break-point step, while preSpace1
							// collects the first line's text.
							preSpace2 = TextParsing.LeadingWhiteSpace(lineOfCode);

							int currentOperator = 0;
							// The search resumes at currentOperator + 2, which steps past both characters of the
							// operator just found. On the first pass, currentOperator is 0, so the search starts
							// at index 2.
							while ((currentOperator = lineOfCode.IndexOfAny(new char[]{'&', '|'}, currentOperator + 2)) > - 1)
							{
								if (App.Cancelling)
									return;

								// An operator needs a second character; a & or | in the last
								// position ends the scan.
								if (currentOperator + 1 >= lineOfCode.Length)
									break;
								char c = lineOfCode[currentOperator];
								// Only doubled operators count; a single & or | is passed over,
								// and the next search starts two places further on.
								if ((c == '&' && lineOfCode[currentOperator + 1] == '&') || (c == '|' && lineOfCode[currentOperator + 1] == '|'))
								{
									// Only operators for which GetNestedBracketCount gives 1 split
									// the line; others stay inside the piece that contains them.
									if ((!doWhileFlag && CodeConversion.GetNestedBracketCount(lineOfCode, currentOperator) == 1) || (doWhileFlag && CodeConversion.GetNestedBracketCount(lineOfCode.Trim().Substring(1), currentOperator) == 1))
									{
										cnt++;
										// The first top-level operator only decides what stays on
										// the first line; nothing is queued for it unless the
										// first condition moves to a new line.
										if (cnt == 2)
										{
											if (BreakControlStructuresFirstConditionOnNewLine)
											{
												// With the first condition on a new line, the first
												// line keeps the text up to and including '(' and
												// the first condition becomes the first queued
												// piece.
												preSpace1 = lineOfCode.Substring(0, strCondtionsStart + 1);
												if (BreakControlStructuresLogicalOpsAtStart)
													lineListToInsert.Add(preSpace2 + Indentation.BreakPointIndentation + lineOfCode.Substring(strCondtionsStart + 1, currentOperator - strCondtionsStart - 1).TrimEnd(new char[]{}));
												else
													lineListToInsert.Add(preSpace2 + Indentation.BreakPointIndentation + lineOfCode.Substring(strCondtionsStart + 1, (currentOperator + 2) - strCondtionsStart - 1).TrimStart(new char[]{}).TrimEnd(new char[]{}));
											}
											else
											{
												// Otherwise the first line keeps the first
												// condition, ending before the operator when
												// operators lead and after it when they trail.
												if (BreakControlStructuresLogicalOpsAtStart)
													preSpace1 = lineOfCode.Substring(0, currentOperator).TrimEnd(new char[]{});
												else
													preSpace1 = lineOfCode.Substring(0, currentOperator + 2);
											}
										}
										else
										{
											// The second and later operators emit the text between
											// the previous operator (previousOperator) and this one. With
											// ops-at-start, each piece begins with the operator.
											// Otherwise each piece ends with it.
											if (BreakControlStructuresLogicalOpsAtStart)
												lineListToInsert.Add(preSpace2 + Indentation.BreakPointIndentation + lineOfCode.Substring(previousOperator, currentOperator - previousOperator - 1).TrimEnd(new char[]{}));
											else
												lineListToInsert.Add(preSpace2 + Indentation.BreakPointIndentation + lineOfCode.Substring(previousOperator + 2, (1 + currentOperator + 2) - (previousOperator + 2)).TrimStart(new char[]{}).TrimEnd(new char[]{}));
										}
										// previousOperator always marks the start of the most recent top-level
										// operator. After the loop, the text from previousOperator onward becomes
										// the last line.
										previousOperator = currentOperator;
									}
								}
							}

							// With both conditions required, a split needs the line long enough
							// and at least the minimum count of conditions. Otherwise it needs
							// either a long enough line with at least two conditions, or the
							// minimum count. Example: a 15-character line with three conditions, a
							// length minimum of 20 and a condition minimum of 2 is split only when
							// both are not required.
							if ((BreakControlStructuresRequireBothConditions && lineLongEnough && cnt >= BreakControlStructuresMinimumConditions) || (!BreakControlStructuresRequireBothConditions && ((lineLongEnough && cnt > 1) || cnt >= BreakControlStructuresMinimumConditions)))
							{
								// The queued middle pieces go in first, each one line further
								// down.
								foreach (var lineToInsert in lineListToInsert)
								{
									j++;
									lineList.Insert(j, lineToInsert);
								}

								string strLast;
								// The last piece runs from the last top-level operator to the end
								// of the line, so it still holds the condition's closing
								// parenthesis and anything after it.
								if (BreakControlStructuresLogicalOpsAtStart)
									strLast = preSpace2 + Indentation.BreakPointIndentation + lineOfCode.Substring(previousOperator);
								else
									strLast = preSpace2 + Indentation.BreakPointIndentation + lineOfCode.Substring(previousOperator + 2).TrimStart(new char[]{}).TrimEnd(new char[]{});

								bool injectClosingCurlyBracket = false;
								bool injectSemiColon = false;
								// The closing parenthesis is taken off the last piece and put back
								// later, so that it can go on its own line. A trailing ')' is
								// dropped. For a trailing '){', spaces ignored, the text from the
								// last ')' on is cut and " {" is added back later. For a do-while
								// ending in ';', the text from the last ')' on is cut and ';' is
								// added back later.
								if (strLast.EndsWith(")"))
								{
									// if the if ends with a closing round bracket, remove it.
									strLast = strLast.Substring(0, strLast.Length - 1);
								}
								else if (strLast.Replace(" ", "").EndsWith("){"))
								{
									// if the if ends with a closing round bracket and open curly, remove the first one.
									int ndx = strLast.LastIndexOf(')');
									strLast = strLast.Substring(0, ndx);
									injectClosingCurlyBracket = true;
								}
								else if (doWhileFlag && strLast.EndsWith(";"))
								{
									int ndx = strLast.LastIndexOf(')');
									strLast = strLast.Substring(0, ndx);
									injectSemiColon = true;
								}

								// The original line is cut down to the text chosen for the first
								// line.
								lineOfCode = preSpace1;
								// Either the last piece and a separate ')' line are inserted, or
								// the ')' is appended to the last piece; both come after the
								// queued pieces.
								if (BreakControlStructuresClosingParenthesisOnNewLine)
								{
									j++;
									lineList.Insert(j, strLast);
									j++;
									lineList.Insert(j, preSpace2 + (BreakControlStructuresIndentClosingParenthesis ? Indentation.BreakPointIndentation : "") + ")" + (injectSemiColon ? ";" : "") + (injectClosingCurlyBracket ? " {" : "")); // only inject the semi-colon after adding the closing parenthesis
								}
								else
								{
									j++;
									lineList.Insert(j, strLast + ")" + (injectSemiColon ? ";" : "") + (injectClosingCurlyBracket ? " {" : ""));
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Splits a declaration's parameter list. It visits each '(' that GetNonEnclosedTextIndex
		/// reports, takes the text up to the matching bracket, and splits it at commas with
		/// GetParameterInfoStrs. The list counts as a declaration on a Python def line, or, for
		/// other languages, when IsMethodDeclaration accepts the first item.
		/// </summary>
		private static void BreakLinesAroundParams(ref string lineOfCode, List<string> lineList, int idx, bool isPythonDefStatement)
		{
			// The length test uses the line as it now stands, so a line already shortened by the
			// condition step can fall below the limit.
			if (BreakMethodDeclarationsOnParams && lineOfCode.Length > BreakMethodDeclarationsMaximumCharactersPerLine)
			{
				// k starts at -1 so the first search begins at index 0; each later search starts
				// just after the previous '('.
				int k = -1;
				while ((k = TextParsing.GetNonEnclosedTextIndex(lineOfCode, '(', k + 1)) > - 1)
				{
					if (App.Cancelling)
						return;

					// j restarts at idx for each bracket, so each split inserts its lines directly
					// after the first line.
					int j = idx;
					var l = CodeConversion.GetMatchingBracket(lineOfCode, k);
					if (l > -1)
					{
						// An empty text between the brackets, as in f(), leaves the line alone.
						var strParameters = CodeConversion.GetBetter(lineOfCode, k, l);
						if (strParameters.Length > 0)
						{
							var strParameters2 = TextParsing.GetParameterInfoStrs(strParameters, ',', false);

							// know to also break declarations in python
							if (isPythonDefStatement || (!App.IsPython && IsMethodDeclaration(strParameters2[0])))
							{
								// At least two parameters are needed, and at least the configured
								// minimum.
								if (strParameters2.Length > 1 && strParameters2.Length >= BreakMethodDeclarationsMinimumParameters)
								{
									var strLeadSpace = TextParsing.LeadingWhiteSpace(lineOfCode);
									var strAppend = lineOfCode.Substring(l + 1); // what's on the line after the closing parentheses.
									if (BreakMethodDeclarationsFirstParamOnNewLine)
									{
										// The first line keeps only the text through '('; every
										// parameter goes on the lines below.
										lineOfCode = lineOfCode.Substring(0, k + 1);
										var strLongLine = "";
										for (var i = 0; i < strParameters2.Length; i++)
										{
											if (strLongLine.Length > 0)
												strLongLine += ", ";
											strLongLine += strParameters2[i].Trim();

											// Parameters are packed greedily: a line is flushed at
											// the last parameter, or when adding ", " and the next
											// one would exceed the maximum. Example with a maximum
											// of 30 and the parameters "Foo parameterOne" and "Bar
											// parameterTwo": joined they make 34 characters, so
											// each gets its own line.
											if ((i + 1 >= strParameters2.Length) || (strLongLine + ", " + strParameters2[i + 1].Trim()).Length > BreakMethodDeclarationsMaximumCharactersPerLine)
											{
												j++;
												// The last group carries the ')' and the text after
												// it, on the same line or on the next; every other
												// group ends with a comma.
												if (i == strParameters2.Length - 1)
												{
													if (BreakMethodDeclarationsClosingParenthesisOnNewLine)
													{
														// Python continuation lines get two break-point
														// steps, other languages one.
														if (App.IsPython)
															lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + Indentation.BreakPointIndentation + strLongLine);
														else
															lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine);
														j++;
														if (BreakMethodDeclarationsIndentClosingParenthesis)
														{
															if (App.IsPython)
																lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + Indentation.BreakPointIndentation + ")" + strAppend);
															else
																lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + ")" + strAppend);
														}
														else
															lineList.Insert(j, strLeadSpace + ")" + strAppend);
													}
													else
														if (App.IsPython)
														lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + Indentation.BreakPointIndentation + strLongLine + ")" + strAppend);
													else
														lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine + ")" + strAppend);
												}
												else
													if (App.IsPython)
													lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + Indentation.BreakPointIndentation + strLongLine + ",");
												else
													lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine + ",");

												// The buffer is cleared only when more parameters
												// follow; after the last group the loop ends anyway.
												if (i + 1 < strParameters2.Length)
													strLongLine = "";
											}
										}
									}
									else
									{
										// When the first parameter stays on the first line, Python
										// continuation lines are padded with spaces to the column
										// just after '(', which lines them up under the first
										// parameter; other languages use one break-point step.
										var strMoreSpace = "";
										if (App.IsPython)
										{
											strMoreSpace = String.Empty.PadRight(lineOfCode.Substring(0, k + 1).Length, ' '); // only needed when not wrapping after identifier.
										}

										// The first line becomes everything through '(' plus the
										// first parameter and a comma, and packing starts with the
										// second parameter.
										lineOfCode = lineOfCode.Substring(0, k + 1) + strParameters2[0].Trim() + ",";
										var strLongLine = "";
										for (var i = 1; i < strParameters2.Length; i++)
										{
											if (strLongLine.Length > 0)
												strLongLine += ", ";
											strLongLine += strParameters2[i].Trim();

											if ((i + 1 >= strParameters2.Length) || (strLongLine + ", " + strParameters2[i + 1].Trim()).Length > BreakMethodDeclarationsMaximumCharactersPerLine)
											{
												j++;
												if (i == strParameters2.Length - 1)
												{
													if (BreakMethodDeclarationsClosingParenthesisOnNewLine)
													{
														if (App.IsPython)
															lineList.Insert(j, strMoreSpace + strLongLine);
														else
															lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine);
														j++;
														if (BreakMethodDeclarationsIndentClosingParenthesis)
														{
															if (App.IsPython)
																lineList.Insert(j, strMoreSpace + ")" + strAppend);
															else
																lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + ")" + strAppend);
														}
														else
															lineList.Insert(j, strLeadSpace + ")" + strAppend);
													}
													else
													{
														if (App.IsPython)
															lineList.Insert(j, strMoreSpace + strLongLine + ")" + strAppend);
														else
															lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine + ")" + strAppend);
													}
												}
												else
												{
													if (App.IsPython)
														lineList.Insert(j, strMoreSpace + strLongLine + ",");
													else
														lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine + ",");
												}

												if (i + 1 < strParameters2.Length)
													strLongLine = "";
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
		/// Splits call argument lists the way BreakLinesAroundParams splits parameters, using the
		/// call options and one break-point step for every language. It takes the lists the
		/// declaration step leaves out: Python lines other than a def, and, for other languages,
		/// lists whose first item IsMethodDeclaration rejects.
		/// </summary>
		private static void BreakLinesAroundArguments(ref string lineOfCode, List<string> lineList, int idx, bool isPythonDefStatement)
		{
			// Same length rule as for declarations, measured against the call maximum.
			if (BreakMethodCallsOnArgs && lineOfCode.Length > BreakMethodCallsMaximumCharactersPerLine)
			{
				int k = -1;
				while ((k = TextParsing.GetNonEnclosedTextIndex(lineOfCode, '(', k + 1)) > - 1)
				{
					if (App.Cancelling)
						return;

					int j = idx;
					// Each '(' is examined on its own, so a line holding several calls can be
					// split at more than one of them; each split starts inserting at idx + 1
					// again.
					var l = CodeConversion.GetMatchingBracket(lineOfCode, k);
					if (l > -1)
					{
						var strArguments = CodeConversion.GetBetter(lineOfCode, k, l);
						if (strArguments.Length > 0)
						{
							var strArguments2 = TextParsing.GetParameterInfoStrs(strArguments, ',', false);
							// know to also break method call arguments in python
							if ((App.IsPython && !isPythonDefStatement) || (!App.IsPython && !IsMethodDeclaration(strArguments2[0])))
							{
								if (strArguments2.Length > 1 && strArguments2.Length >= BreakMethodCallsMinimumArgs)
								{
									var strLeadSpace = TextParsing.LeadingWhiteSpace(lineOfCode);
									var strAppend = lineOfCode.Substring(l + 1); // what's on the line after the closing parentheses.
									if (BreakMethodCallsFirstArgOnNewLine)
									{
										lineOfCode = lineOfCode.Substring(0, k + 1);
										var strLongLine = "";
										for (var i = 0; i < strArguments2.Length; i++)
										{
											if (strLongLine.Length > 0)
												strLongLine += ", ";
											strLongLine += strArguments2[i].Trim();

											// Greedy packing as for parameters, within
											// BreakMethodCallsMaximumCharactersPerLine. Example
											// with the default 30: "methodArgumentOne" and
											// "methodArgumentTwo", 17 characters each, make 36
											// when joined, so they go on separate lines.
											if ((i + 1 >= strArguments2.Length) || (strLongLine + ", " + strArguments2[i + 1].Trim()).Length > BreakMethodCallsMaximumCharactersPerLine)
											{
												j++;
												if (i == strArguments2.Length - 1)
												{
													if (BreakMethodCallsClosingParenthesisOnNewLine)
													{
														lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine);
														j++;
														if (BreakMethodCallsIndentClosingParenthesis)
															lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + ")" + strAppend);
														else
															lineList.Insert(j, strLeadSpace + ")" + strAppend);
													}
													else
														lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine + ")" + strAppend);
												}
												else
													lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine + ",");

												if (i + 1 < strArguments2.Length)
													strLongLine = "";
											}
										}
									}
									else
									{
										// The first argument stays on the call line, followed by a
										// comma.
										lineOfCode = lineOfCode.Substring(0, k + 1) + strArguments2[0].Trim() + ",";
										var strLongLine = "";
										for (var i = 1; i < strArguments2.Length; i++)
										{
											if (strLongLine.Length > 0)
												strLongLine += ", ";
											strLongLine += strArguments2[i].Trim();

											if ((i + 1 >= strArguments2.Length) || (strLongLine + ", " + strArguments2[i + 1].Trim()).Length > BreakMethodCallsMaximumCharactersPerLine)
											{
												j++;
												if (i == strArguments2.Length - 1)
												{
													if (BreakMethodCallsClosingParenthesisOnNewLine)
													{
														lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine);
														j++;
														if (BreakMethodCallsIndentClosingParenthesis)
															lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + ")" + strAppend);
														else
															lineList.Insert(j, strLeadSpace + ")" + strAppend);
													}
													else
														lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine + ")" + strAppend);
												}
												else
													lineList.Insert(j, strLeadSpace + Indentation.BreakPointIndentation + strLongLine + ",");

												if (i + 1 < strArguments2.Length)
													strLongLine = "";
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
		/// Splits the line at each + reported by GetNonEnclosedTextIndex when GetCharAfterText
		/// after it and GetCharPriorToText before it both give a double quote. Unlike the other
		/// steps it inserts nothing into lineList: the continuation, indented one break-point step,
		/// is appended to lineOfCode after a CRLF.
		/// </summary>
		private static void BreakLinesAroundStringConcatenationOperators(ref string lineOfCode, List<string> lineList, int idx)
		{
			if (BreakStringConcatenation && lineOfCode.Length >= BreakStringConcatenationMinimumLineLength)
			{
				// j starts at 0 and each search begins at j + 1; the loop stops as soon as no
				// further + is found.
				int j = 0;
				while ((j = TextParsing.GetNonEnclosedTextIndex(lineOfCode, '+', j + 1)) > 0)
				{
					if (App.Cancelling)
						return;

					// A + in the last position has nothing after it to join.
					if (j + 1 >= lineOfCode.Length)
						break;

					if (TextParsing.GetCharAfterText(lineOfCode, j + 1) == '"' && TextParsing.GetCharPriorToText(lineOfCode, j - 1) == '"')
					{
						string continuation;
						if (BreakStringConcatenationWithOperatorAtStart)
						{
							// With the operator at the start, the continuation begins with the +
							// and the first part loses its trailing spaces; otherwise the + stays
							// at the end of the first part.
							continuation = lineOfCode.Substring(j);
							lineOfCode = lineOfCode.Substring(0, j).TrimEnd(new char[]{});
						}
						else
						{
							continuation = lineOfCode.Substring(j + 1).TrimStart(new char[]{});
							lineOfCode = lineOfCode.Substring(0, j + 1);
						}
						var strLeadSpace = TextParsing.LeadingWhiteSpace(lineOfCode);
						// The continuation is passed through GetNonCodeStr and appended to the
						// same string after a CRLF, so lineOfCode grows into several physical
						// lines.
						lineOfCode = lineOfCode + "\r\n" + TextParsing.GetNonCodeStr(strLeadSpace + Indentation.BreakPointIndentation + continuation);
						// Moves j to the first + at or after its old position in the rebuilt
						// string. With the operator at the end that is the same +; with it at the
						// start it is normally the + carried into the continuation. Either way the
						// next search, from j + 1, begins past the split just made.
						j = lineOfCode.IndexOf('+', j);
					}
				}
			}
		}

		/// <summary>
		/// Decides whether an item of a parameter list looks like a declaration. For VB it looks
		/// for " As ". For other languages the last identifier must be non-empty, shorter than the
		/// whole item and equal to what GetFirstIdentifier returns, and the text before it,
		/// stripped as below, must be a valid identifier.
		/// </summary>
		private static bool IsMethodDeclaration(string strAParameter)
		{
			if (App.IsVB) // detect " As " template.
			{
				return strAParameter.IndexOf(" As ") > - 1;
			}
			else
			{
				var strLastIdentifier = Identifiers.GetLastIdentifier(strAParameter, -1);
				if (strLastIdentifier.Length > 0 && strLastIdentifier.Length < strAParameter.Length && strLastIdentifier == Identifiers.GetFirstIdentifier(strAParameter, -1))
				{
					// The identifier's first occurrence in the item is located, and the text
					// before it is taken as the type part.
					var idxIdentifier = StringFunctions.IndexOf_Better(strAParameter, strLastIdentifier);
					var strLeading = strAParameter.Substring(0, idxIdentifier).TrimEnd(new char[]{});
					if (App.IsCPlusPlus)
					{
						// For C++ output, trailing '*', '&' and spaces are dropped from the type
						// part, so "Foo *" leaves "Foo".
						strLeading = strLeading.TrimEnd(new char[]{'*', '&', ' '});
					}
					// A trailing bracket pair is removed when its opening bracket is found past
					// index 0, leaving the text before it.
					if (strLeading.EndsWith("]"))
					{
						var idxOpenBracket = CodeConversion.GetPreviousMatchingBracket(strLeading, strLeading.Length - 1);
						if (idxOpenBracket > 0)
						{
							strLeading = strLeading.Substring(0, idxOpenBracket).TrimEnd(new char[]{});
						}
					}
					// A trailing '>' is cut likewise at the index GetNestedBracketIndex returns,
					// when that index is past 0.
					if (strLeading.EndsWith(">"))
					{
						var idxClosingBracket = CodeConversion.GetNestedBracketIndex(strLeading, strLeading.Length - 1);
						if (idxClosingBracket > 0)
						{
							strLeading = strLeading.Substring(0, idxClosingBracket).TrimEnd(new char[]{});
						}
					}

					// What remains must be accepted by IsValidIdentifier for the item to count as
					// a declaration.
					return Identifiers.IsValidIdentifier(strLeading);
				}
			}
			// An item with no identifier, or one whose identifier is the whole item such as "x",
			// is not a declaration.
			return false;
		}
	}
}
