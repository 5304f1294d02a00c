/*
 * Stores the line-breaking settings for string concatenation, control-structure conditions, method
 * declaration parameters and method call arguments, and builds a preview string for each group.
 * Every property reads its key through TorbeLio with a default on get and writes it back on set,
 * so this class caches nothing. The sample methods take the candidate settings as arguments rather
 * than reading the properties, so a caller can preview values before storing them. Most samples
 * also read App.DestinationIsVB to choose Visual Basic or C-style output. Each preview breaks
 * lines only when its switch is on and its thresholds fit the fixed example it shows.
 */
namespace Options
{
	// The line-breaking options of ConverterOptions and their previews.
	public static partial class ConverterOptions
	{
		/// <summary>
		/// Storage keys, one per property below; a stored value is found again only while its key
		/// string stays the same, otherwise the getter returns its default.
		/// </summary>
		private const string BreakStringConcatenationKey = "break_string_concatenation";
		private const string BreakStringConcatenationOperatorAtStartKey = "break_string_concatenation_with_operator_at_start";
		private const string BreakStringConcatenationMinimumLineLengthKey = "break_string_concatenation_minimum_line_length";
		private const string BreakControlStructuresKey = "break_control_structures";
		private const string BreakControlStructuresLogicalOpsAtStartKey = "break_control_structures_logical_ops_at_start";
		private const string BreakControlStructuresFirstConditionOnNewLineKey = "break_control_structures_first_condition_on_new_line";
		private const string BreakControlStructuresClosingParenthesisOnNewLineKey = "break_control_structures_closing_parenthesis_on_new_line";
		private const string BreakControlStructuresIndentClosingParenthesisKey = "break_control_structures_indent_closing_parenthesis";
		private const string BreakControlStructuresMinimumConditionsKey = "break_control_structures_minimum_conditions";
		private const string BreakControlStructuresMinimumLineLengthKey = "break_control_structures_minimum_line_length";
		private const string BreakControlStructuresRequireBothConditionsKey = "break_control_structures_require_both_conditions";
		private const string BreakMethodDeclarationsKey = "break_method_declarations_on_parameters";
		private const string BreakMethodDeclarationsFirstItemOnNewLineKey = "break_method_declarations_first_item_on_new_line";
		private const string BreakMethodDeclarationsClosingParenthesisOnNewLineKey = "break_method_declarations_closing_parenthesis_on_new_line";
		private const string BreakMethodDeclarationsIndentClosingParenthesisKey = "break_method_declarations_indent_closing_parenthesis";
		private const string BreakMethodDeclarationsMinimumItemsKey = "break_method_declarations_minimum_items";
		private const string BreakMethodDeclarationsMinimumLineLengthKey = "break_method_declarations_minimum_line_length";
		private const string BreakMethodDeclarationsRequireBothConditionsKey = "break_method_declarations_require_both_conditions";
		private const string BreakMethodCallsKey = "break_method_calls_on_arguments";
		private const string BreakMethodCallsFirstItemOnNewLineKey = "break_method_calls_first_item_on_new_line";
		private const string BreakMethodCallsClosingParenthesisOnNewLineKey = "break_method_calls_closing_parenthesis_on_new_line";
		private const string BreakMethodCallsIndentClosingParenthesisKey = "break_method_calls_indent_closing_parenthesis";
		private const string BreakMethodCallsMinimumItemsKey = "break_method_calls_minimum_items";
		private const string BreakMethodCallsMinimumLineLengthKey = "break_method_calls_minimum_line_length";
		private const string BreakMethodCallsRequireBothConditionsKey = "break_method_calls_require_both_conditions";
		/// <summary>
		/// Off by default, so concatenations stay on one line until true is stored.
		/// </summary>
		public static bool BreakStringConcatenation
		{
			get
			{
				return TorbeLio.GetBool(BreakStringConcatenationKey, false);
			}
			set
			{
				TorbeLio.SetBool(BreakStringConcatenationKey, value);
			}
		}
		public static bool BreakStringConcatenationWithOperatorAtStart
		{
			get
			{
				return TorbeLio.GetBool(BreakStringConcatenationOperatorAtStartKey, true);
			}
			set
			{
				TorbeLio.SetBool(BreakStringConcatenationOperatorAtStartKey, value);
			}
		}
		/// <summary>
		/// Default 50. StringConcatenationSample compares this to the length of its whole
		/// multi-line sample, line breaks and tabs included, not to one line.
		/// </summary>
		public static int BreakStringConcatenationMinimumLineLength
		{
			get
			{
				return TorbeLio.GetInt(BreakStringConcatenationMinimumLineLengthKey, 50);
			}
			set
			{
				TorbeLio.SetInt(BreakStringConcatenationMinimumLineLengthKey, value);
			}
		}
		/// <summary>
		/// Builds the concatenation preview from the passed values, not the stored ones. The broken
		/// form is returned only when breakLines is on and that form is at least minimumLineLength
		/// characters long; every other case falls through to the one-line form. Example for C#
		/// with the operator at start: the broken sample is 78 characters, so the default 50
		/// returns it and 100 returns the one-line form.
		/// </summary>
		public static string StringConcatenationSample(bool breakLines, bool operatorAtStart, int minimumLineLength)
		{
			if (breakLines)
			{
				string sample;
				if (operatorAtStart)
				{
					// Only the VB leading-operator form puts ' _' at each line end; the VB
					// trailing-operator form below breaks after & with no ' _'.
					if (App.DestinationIsVB)
						sample = "test = \"literal1\" _\r\n\t& \"literal2\" _\r\n\t& \"literal3\" _\r\n\t& \"literal4\" _\r\n\t& \"literal5\"";
					else
						sample = "test = \"literal1\"\r\n\t+ \"literal2\"\r\n\t+ \"literal3\"\r\n\t+ \"literal4\"\r\n\t+ \"literal5\";";
				}
				else
				{
					if (App.DestinationIsVB)
						sample = "test = \"literal1\" &\r\n\t\"literal2\" &\r\n\t\"literal3\" &\r\n\t\"literal4\" &\r\n\t\"literal5\"";
					else
						sample = "test = \"literal1\" +\r\n\t\"literal2\" +\r\n\t\"literal3\" +\r\n\t\"literal4\" +\r\n\t\"literal5\";";
				}
				// \r, \n and \t each count as one character, so the VB leading-operator sample is
				// 85 characters and passes the default 50.
				if (sample.Length >= minimumLineLength)
					return sample;
			}
			if (App.DestinationIsVB)
				return "test = \"literal1\" & \"literal2\" & \"literal3\" & \"literal4\" & \"literal5\"";
			else
				return "test = \"literal1\" + \"literal2\" + \"literal3\" + \"literal4\" + \"literal5\";";
		}
		/// <summary>
		/// Control-structure defaults: off, logical operators leading continued lines, first
		/// condition on the if line, and closing parenthesis on the last condition's line but
		/// indented when moved to its own line.
		/// </summary>
		public static bool BreakControlStructures
		{
			get
			{
				return TorbeLio.GetBool(BreakControlStructuresKey, false);
			}
			set
			{
				TorbeLio.SetBool(BreakControlStructuresKey, value);
			}
		}
		public static bool BreakControlStructuresLogicalOpsAtStart
		{
			get
			{
				return TorbeLio.GetBool(BreakControlStructuresLogicalOpsAtStartKey, true);
			}
			set
			{
				TorbeLio.SetBool(BreakControlStructuresLogicalOpsAtStartKey, value);
			}
		}
		public static bool BreakControlStructuresFirstConditionOnNewLine
		{
			get
			{
				return TorbeLio.GetBool(BreakControlStructuresFirstConditionOnNewLineKey, false);
			}
			set
			{
				TorbeLio.SetBool(BreakControlStructuresFirstConditionOnNewLineKey, value);
			}
		}
		public static bool BreakControlStructuresClosingParenthesisOnNewLine
		{
			get
			{
				return TorbeLio.GetBool(BreakControlStructuresClosingParenthesisOnNewLineKey, false);
			}
			set
			{
				TorbeLio.SetBool(BreakControlStructuresClosingParenthesisOnNewLineKey, value);
			}
		}
		public static bool BreakControlStructuresIndentClosingParenthesis
		{
			get
			{
				return TorbeLio.GetBool(BreakControlStructuresIndentClosingParenthesisKey, true);
			}
			set
			{
				TorbeLio.SetBool(BreakControlStructuresIndentClosingParenthesisKey, value);
			}
		}
		/// <summary>
		/// Default 2; the previews break only when this is exactly 2, the number of conditions they
		/// show.
		/// </summary>
		public static int BreakControlStructuresMinimumConditions
		{
			get
			{
				return TorbeLio.GetInt(BreakControlStructuresMinimumConditionsKey, 2);
			}
			set
			{
				TorbeLio.SetInt(BreakControlStructuresMinimumConditionsKey, value);
			}
		}
		/// <summary>
		/// Default 10; the VB preview breaks only below 20 and the C-style preview only below 30.
		/// </summary>
		public static int BreakControlStructuresMinimumLineLength
		{
			get
			{
				return TorbeLio.GetInt(BreakControlStructuresMinimumLineLengthKey, 10);
			}
			set
			{
				TorbeLio.SetInt(BreakControlStructuresMinimumLineLengthKey, value);
			}
		}
		public static bool BreakControlStructuresRequireBothConditions
		{
			get
			{
				return TorbeLio.GetBool(BreakControlStructuresRequireBothConditionsKey, true);
			}
			set
			{
				TorbeLio.SetBool(BreakControlStructuresRequireBothConditionsKey, value);
			}
		}
		/// <summary>
		/// The broken form needs breakLines on, minimumConditions exactly 2 and minimumLineLength
		/// below 20; any other input, minimumConditions 1 included, gives the one-line If. With
		/// opsAtStart the break always uses ' _' before AndAlso; otherwise implicitContinuation
		/// decides whether ' _' follows AndAlso. Example: opsAtStart false and implicitContinuation
		/// true give If One AndAlso, a break, then a tabbed Two Then.
		/// </summary>
		public static string VbControlStructureSample(bool breakLines, bool opsAtStart, int minimumConditions, int minimumLineLength, bool implicitContinuation)
		{
			if (breakLines && minimumConditions == 2 && minimumLineLength < 20)
			{
				if (opsAtStart)
					return "If One _\r\n\tAndAlso Two Then\r\nEnd If";
				else
					return "If One AndAlso" + (implicitContinuation ? "" : " _") + "\r\n\tTwo Then\r\nEnd If";
			}
			else
				return "If One AndAlso Two Then\r\nEnd If";
		}
		/// <summary>
		/// The first condition moves to its own tabbed line when firstOnNewLine is set. The closing
		/// parenthesis gets a break, plus a tab if indentClosing is set, only when closingOnNewLine
		/// is set, so indentClosing alone changes nothing. Example: opsAtStart true with only
		/// closingOnNewLine gives if (condition1, a tabbed &amp;&amp; condition2, then ) alone at
		/// column 0.
		/// </summary>
		public static string ControlStructureSample(bool breakLines, bool opsAtStart, bool firstOnNewLine, bool closingOnNewLine, bool indentClosing, int minimumConditions, int minimumLineLength)
		{
			if (breakLines && minimumConditions == 2 && minimumLineLength < 30)
			{
				if (opsAtStart)
					return "if (" + (firstOnNewLine ? "\r\n\tcondition1" : "condition1") + "\r\n\t&& condition2" + (closingOnNewLine ? "\r\n" + (indentClosing ? "\t" : "") : "") + ")";
				else
					return "if (" + (firstOnNewLine ? "\r\n\tcondition1" : "condition1") + " &&\r\n\tcondition2" + (closingOnNewLine ? "\r\n" + (indentClosing ? "\t" : "") : "") + ")";
			}
			else
				return "if (condition1 && condition2)";
		}
		/// <summary>
		/// Method-declaration defaults mirror the control-structure ones: off, first parameter on
		/// the opening line, closing parenthesis on the last parameter's line but indented when
		/// moved, 2 items and length 10.
		/// </summary>
		public static bool BreakMethodDeclarations
		{
			get
			{
				return TorbeLio.GetBool(BreakMethodDeclarationsKey, false);
			}
			set
			{
				TorbeLio.SetBool(BreakMethodDeclarationsKey, value);
			}
		}
		public static bool BreakMethodDeclarationsFirstItemOnNewLine
		{
			get
			{
				return TorbeLio.GetBool(BreakMethodDeclarationsFirstItemOnNewLineKey, false);
			}
			set
			{
				TorbeLio.SetBool(BreakMethodDeclarationsFirstItemOnNewLineKey, value);
			}
		}
		public static bool BreakMethodDeclarationsClosingParenthesisOnNewLine
		{
			get
			{
				return TorbeLio.GetBool(BreakMethodDeclarationsClosingParenthesisOnNewLineKey, false);
			}
			set
			{
				TorbeLio.SetBool(BreakMethodDeclarationsClosingParenthesisOnNewLineKey, value);
			}
		}
		public static bool BreakMethodDeclarationsIndentClosingParenthesis
		{
			get
			{
				return TorbeLio.GetBool(BreakMethodDeclarationsIndentClosingParenthesisKey, true);
			}
			set
			{
				TorbeLio.SetBool(BreakMethodDeclarationsIndentClosingParenthesisKey, value);
			}
		}
		public static int BreakMethodDeclarationsMinimumItems
		{
			get
			{
				return TorbeLio.GetInt(BreakMethodDeclarationsMinimumItemsKey, 2);
			}
			set
			{
				TorbeLio.SetInt(BreakMethodDeclarationsMinimumItemsKey, value);
			}
		}
		public static int BreakMethodDeclarationsMinimumLineLength
		{
			get
			{
				return TorbeLio.GetInt(BreakMethodDeclarationsMinimumLineLengthKey, 10);
			}
			set
			{
				TorbeLio.SetInt(BreakMethodDeclarationsMinimumLineLengthKey, value);
			}
		}
		public static bool BreakMethodDeclarationsRequireBothConditions
		{
			get
			{
				return TorbeLio.GetBool(BreakMethodDeclarationsRequireBothConditionsKey, true);
			}
			set
			{
				TorbeLio.SetBool(BreakMethodDeclarationsRequireBothConditionsKey, value);
			}
		}
		/// <summary>
		/// Uses VB order (name As Type) or C# order (Type name), chosen by App.DestinationIsVB.
		/// Both break only when breakLines is on, minimumItems is exactly 2 and minimumLineLength
		/// is below 20. The second parameter always goes to a tabbed line, firstOnNewLine moves the
		/// first too, and indentClosing matters only with closingOnNewLine. Example, C#, only
		/// breakLines: void method(Foo param1, then a tabbed Bar param2).
		/// </summary>
		public static string MethodDeclarationSample(bool breakLines, bool firstOnNewLine, bool closingOnNewLine, bool indentClosing, int minimumItems, int minimumLineLength)
		{
			if (App.DestinationIsVB)
			{
				if (breakLines && minimumItems == 2 && minimumLineLength < 20)
					return "Sub method(" + (firstOnNewLine ? "\r\n\tparam1 As Foo," : "param1 As Foo,") + "\r\n\tparam2 As Bar" + (closingOnNewLine ? "\r\n" + (indentClosing ? "\t" : "") : "") + ")";
				else
					return "Sub method(param1 As Foo, param2 As Bar)";
			}
			else
			{
				if (breakLines && minimumItems == 2 && minimumLineLength < 20)
					return "void method(" + (firstOnNewLine ? "\r\n\tFoo param1," : "Foo param1,") + "\r\n\tBar param2" + (closingOnNewLine ? "\r\n" + (indentClosing ? "\t" : "") : "") + ")";
				else
					return "void method(Foo param1, Bar param2)";
			}
		}
		/// <summary>
		/// Method-call defaults match the declaration ones: off, 2 items, length 10, first argument
		/// on the opening line, and closing parenthesis kept on the last argument's line but
		/// indented when moved.
		/// </summary>
		public static bool BreakMethodCalls
		{
			get
			{
				return TorbeLio.GetBool(BreakMethodCallsKey, false);
			}
			set
			{
				TorbeLio.SetBool(BreakMethodCallsKey, value);
			}
		}
		public static bool BreakMethodCallsFirstItemOnNewLine
		{
			get
			{
				return TorbeLio.GetBool(BreakMethodCallsFirstItemOnNewLineKey, false);
			}
			set
			{
				TorbeLio.SetBool(BreakMethodCallsFirstItemOnNewLineKey, value);
			}
		}
		public static bool BreakMethodCallsClosingParenthesisOnNewLine
		{
			get
			{
				return TorbeLio.GetBool(BreakMethodCallsClosingParenthesisOnNewLineKey, false);
			}
			set
			{
				TorbeLio.SetBool(BreakMethodCallsClosingParenthesisOnNewLineKey, value);
			}
		}
		public static bool BreakMethodCallsIndentClosingParenthesis
		{
			get
			{
				return TorbeLio.GetBool(BreakMethodCallsIndentClosingParenthesisKey, true);
			}
			set
			{
				TorbeLio.SetBool(BreakMethodCallsIndentClosingParenthesisKey, value);
			}
		}
		public static int BreakMethodCallsMinimumItems
		{
			get
			{
				return TorbeLio.GetInt(BreakMethodCallsMinimumItemsKey, 2);
			}
			set
			{
				TorbeLio.SetInt(BreakMethodCallsMinimumItemsKey, value);
			}
		}
		public static int BreakMethodCallsMinimumLineLength
		{
			get
			{
				return TorbeLio.GetInt(BreakMethodCallsMinimumLineLengthKey, 10);
			}
			set
			{
				TorbeLio.SetInt(BreakMethodCallsMinimumLineLengthKey, value);
			}
		}
		public static bool BreakMethodCallsRequireBothConditions
		{
			get
			{
				return TorbeLio.GetBool(BreakMethodCallsRequireBothConditionsKey, true);
			}
			set
			{
				TorbeLio.SetBool(BreakMethodCallsRequireBothConditionsKey, value);
			}
		}
		/// <summary>
		/// Built the same way as MethodDeclarationSample but with untyped arguments, and both the
		/// broken and the one-line forms get the same semicolon rule. Example: minimumItems 3
		/// always yields the one-line method(arg1, arg2) form.
		/// </summary>
		public static string MethodCallSample(bool breakLines, bool firstOnNewLine, bool closingOnNewLine, bool indentClosing, int minimumItems, int minimumLineLength)
		{
			// The semicolon is added only outside the mode set by App.DestinationIsVB.
			if (breakLines && minimumItems == 2 && minimumLineLength < 20)
				return "method(" + (firstOnNewLine ? "\r\n\targ1," : "arg1,") + "\r\n\targ2" + (closingOnNewLine ? "\r\n" + (indentClosing ? "\t" : "") : "") + ")" + (App.DestinationIsVB ? "" : ";");
			else
				return "method(arg1, arg2)" + (App.DestinationIsVB ? "" : ";");
		}
	}
}
