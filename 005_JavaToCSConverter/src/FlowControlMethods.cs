/*
 * Tracks the open blocks of the code being converted and rewrites switch labels and closing braces
 * for C++ output. Each Flow_Control_Block_Tuple is one entry on Processed_Data.Flow_Control_Blocks
 * and records its kind, state, statement label and any text to emit at its close. For a switch it
 * also holds what is needed to turn case and default labels into if/else if/else branches or into
 * scoped enum labels, so Convert_Switch must run on the header before its labels are converted.
 * Close_Block pops an entry and saves what Write_Block_Close then emits, so the two run in that
 * order.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class Flow_Control_Block_Tuple
{
	/// <summary>
	/// True from a switch's conversion to if-else until its first case label, which then opens with
	/// 'if' rather than 'else if'; a default label arriving first leaves it true.
	/// </summary>
	private bool Is_First_Case;
	public Flow_Control_Block_Tuple_Kinds Block_Kind { get; private set; }
	public bool Uses_Inner_Enum { get; private set; }
	public Processing_States Process_State { get; private set; }
	public bool Converted_To_If_Else { get; private set; }
	/// <summary>
	/// Parenthesized switch operand, repeated on the left of every '==' in the generated
	/// conditions.
	/// </summary>
	private string Switch_Expression = "";
	public readonly string Original_Indent = "";
	/// <summary>
	/// Text that Closing_Block_Info.Write appends before this block's closing line; only the second
	/// constructor sets it.
	/// </summary>
	public string Matching_Content { get; private set; } = "";
	public string Label_Name { get; private set; } = "";
	/// <summary>
	/// Set only when the switch operand's type is an enum; when non-empty, case labels are
	/// qualified with it instead of being turned into if-else.
	/// </summary>
	public string Enum_Identifier { get; private set; } = "";

	public Flow_Control_Block_Tuple(Flow_Control_Block_Tuple_Kinds currentBlock, TokenSequencing.ProcessedData Processed_Data, string original_Indent)
	{
		Block_Kind = currentBlock;
		Process_State = Processing_States.HeaderState;
		Original_Indent = original_Indent;
		Take_Statement_Label(Processed_Data);
	}

	public Flow_Control_Block_Tuple(Flow_Control_Block_Tuple_Kinds currentBlock, string Matching_Content, TokenSequencing.ProcessedData Processed_Data, string original_Indent)
	{
		Block_Kind = currentBlock;
		Process_State = Processing_States.HeaderState;
		this.Matching_Content = Matching_Content;
		Original_Indent = original_Indent;
		Take_Statement_Label(Processed_Data);
	}

	public Flow_Control_Block_Tuple(Flow_Control_Block_Tuple_Kinds currentBlock, Processing_States processState, TokenSequencing.ProcessedData Processed_Data, string original_Indent)
	{
		Block_Kind = currentBlock;
		Process_State = processState;
		Original_Indent = original_Indent;
		Take_Statement_Label(Processed_Data);
	}

	public void Switch_To_Closing_Brace_State()
	{
		Process_State = Processing_States.WaitingForClosingBrace;
	}

	public void Convert_ElseIf_To_Else_If_Needed()
	{
		if (Block_Kind == Flow_Control_Block_Tuple_Kinds.ElseIfBlock)
			Block_Kind = Flow_Control_Block_Tuple_Kinds.ElseBlock;
	}

	/// <summary>
	/// Moves a pending statement label onto this block and clears it on Processed_Data so no later
	/// block takes it too. Class, enum, interface and method blocks never take a label, so for them
	/// the label stays pending on Processed_Data.
	/// </summary>
	private void Take_Statement_Label(TokenSequencing.ProcessedData Processed_Data)
	{
		if (Block_Kind != Flow_Control_Block_Tuple_Kinds.ClassBlock &&
			Block_Kind != Flow_Control_Block_Tuple_Kinds.EnumBlock &&
			Block_Kind != Flow_Control_Block_Tuple_Kinds.InterfaceBlock &&
			Block_Kind != Flow_Control_Block_Tuple_Kinds.MethodBlock &&
			Processed_Data != null && Processed_Data.Statement_Label.Length > 0)
		{
			Label_Name = Processed_Data.Statement_Label;
			Processed_Data.Statement_Label = "";
		}
	}

	/// <summary>
	/// Reads the operand between the first '(' and its match, then decides how the case labels will
	/// be converted: an enum operand records Enum_Identifier, while a string operand, or a 'case "'
	/// found by Has_Future_Section from the next section on, switches to if-else mode. Without a
	/// '(' nothing changes.
	/// </summary>
	public void Convert_Switch(ref string statement_Result, List<string> contentSections, int Section_Index)
	{
		int Open_Parenthesis_Index = statement_Result.IndexOf('(');
		if (Open_Parenthesis_Index > -1)
		{
			Switch_Expression = Parenthesis_Methods.Get_Parenthesized_Content(statement_Result, Open_Parenthesis_Index);
			bool Is_Switch_On_String = false;
			string Type_Name;
			// If the type lookup fails, neither flag is set, so only the search for a
			// string-literal case below can still choose if-else.
			if (Variable_Lookup.Try_Find_Variable_Type(Switch_Expression, out Type_Name, out _, out _, false, false))
			{
				if (Conversion_Context.Current.Is_Enum_Type(Type_Name))
					Enum_Identifier = Type_Name;
				else
					Is_Switch_On_String = Variable_Lookup.Get_Data_Kind(Type_Name) == Data_Kinds.String;
			}
			if (Enum_Identifier.Length == 0)
			{
				// For switch (cmd) with cmd a String, the switch line becomes a removed-statement
				// comment and its '{' is marked "ignore" so no brace is emitted for it.
				if (Is_Switch_On_String || Conversion_Agent_Common.Has_Future_Section(contentSections, General_Common.Case_Text + " \"",
					Section_Index + 1, 2, false, true, out _))
				{
					Converted_To_If_Else = true;
					Is_First_Case = true;
					Message_Collector.Flag_Message_Key(MessageKeys.SwitchOnString);
					statement_Result = Comment_Methods.Removed_Statement(App.SourceLanguage);
					// WaitingForClosingBrace is set only when the '{' was found; otherwise the
					// block keeps the state it was constructed with.
					if (Brace_Search_Methods.Try_Find_Forward(contentSections, "{", Section_Index + 1, true, false, out int Open_Brace_Index, "", false))
					{
						contentSections[Open_Brace_Index] = "ignore";
						Process_State = Processing_States.WaitingForClosingBrace;
					}
				}
			}
		}
	}

	/// <summary>
	/// Enum switches keep their labels but qualify them: under Enum_Identifier Color, an
	/// unqualified value RED becomes 'case Color::RED:', or 'case Color::InnerEnum::RED:' when the
	/// block at the top of the stack uses an inner enum. Leading whitespace is kept, and a value
	/// still containing '.' is left as written.
	/// </summary>
	public void Convert_Case_Label(ref string statement_Result, TokenSequencing.ProcessedData Processed_Data, List<string> contentSections, int Section_Index, ref bool Case_Converted)
	{
		if (Enum_Identifier.Length > 0)
		{
			string Case_Value = Qualified_Name_Methods.Get_Unqualified_Name(statement_Result.TrimEnd(':', ' '), -1);
			if (Case_Value.Length > 0 && Case_Value.IndexOf('.') == -1)
			{
				if (Processed_Data.Flow_Control_Blocks.Peek().Uses_Inner_Enum)
				{
					statement_Result = String_Methods.Get_Leading_Whitespace(statement_Result) + General_Common.Case_Text + " " +
						Enum_Identifier + "::InnerEnum::" + Case_Value + ":";
					return;
				}
				statement_Result = String_Methods.Get_Leading_Whitespace(statement_Result) + General_Common.Case_Text + " " +
					Enum_Identifier + "::" + Case_Value + ":";
				return;
			}
		}
		else if (Converted_To_If_Else)
		{
			Message_Collector.Unflag_Message_Key();
			string Keyword;
			if (Is_First_Case)
			{
				Keyword = General_Common.If_Text;
				Is_First_Case = false;
			}
			else
			{
				// Each later case first closes the previous branch with a '}' at the switch's
				// original indent, written to the statement buffer ahead of this line.
				Processed_Data.Statement_Content_Buffer.Append("\r\n" + Original_Indent + "}");
				Keyword = General_Common.Else_If_Text;
			}
			int Case_Index = Word_Search_Methods.Index_Of_Word(statement_Result, General_Common.Case_Text);
			string Case_Value = statement_Result.Substring(Case_Index + General_Common.Case_Text.Length).Trim().TrimEnd(':', ' ');
			// Example: for operand s with 'case "a":' followed by 'case "b":', the loop below
			// folds the second label in and the line becomes 'if (s == "a" || s == "b")'; each
			// merged section is set to "ignore" so it is not converted again.
			statement_Result = Original_Indent + Keyword + " (" + Switch_Expression + " == " + Case_Value;
			int Next_Index = Section_Index;
			bool Merged_Case;
			do
			{
				// Merging stops at the first non-empty section that does not start with the case
				// keyword, or when none remain; a cancelled conversion returns at once.
				Next_Index = Conversion_Agent_Common.Next_Non_Empty_Index(contentSections, Next_Index + 1);
				if (Next_Index > -1 && String_Methods.Starts_With_At(contentSections[Next_Index], 0, General_Common.Case_Text, true, false, true))
				{
					int Next_Case_Index = Word_Search_Methods.Index_Of_Word(contentSections[Next_Index], General_Common.Case_Text);
					string Next_Case_Value = contentSections[Next_Index].Substring(Next_Case_Index + General_Common.Case_Text.Length).Trim();
					// Trailing comments are stripped from merged labels so they do not end up
					// inside the condition.
					Comment_Methods.Extract_Trailing_Comment(ref Next_Case_Value, out _);
					Next_Case_Value = Next_Case_Value.TrimEnd(':', ' ');
					statement_Result = statement_Result + " || " + Switch_Expression + " == " + Next_Case_Value;
					contentSections[Next_Index] = "ignore";
					Merged_Case = true;
				}
				else
					Merged_Case = false;
				if (App.ConversionCancelled)
					return;
			}
			while (Merged_Case);
			statement_Result = statement_Result + ")";
			Case_Converted = true;
			// A '{' right after the label and its matching '}' are both marked "ignore"; if no
			// match is found, both are kept.
			int Following_Index = Conversion_Agent_Common.Next_Non_Empty_Index(contentSections, Section_Index + 1);
			if (Following_Index > -1 && String_Methods.Starts_With_At(contentSections[Following_Index], 0, '{', true))
			{
				int Close_Brace_Index = Brace_Search_Methods.Find_Matching_Close_Brace(contentSections, Following_Index);
				if (Close_Brace_Index > -1)
				{
					contentSections[Following_Index] = "ignore";
					contentSections[Close_Brace_Index] = "ignore";
				}
			}
		}
	}

	/// <summary>
	/// In if-else mode, a default before any case becomes a bare '{' and reports Default_Is_First
	/// without setting Case_Converted; otherwise it closes the previous branch and becomes 'else'.
	/// Outside if-else mode nothing changes.
	/// </summary>
	public void Convert_Default_Label(ref string statement_Result, TokenSequencing.ProcessedData Processed_Data, ref bool Case_Converted, out bool Default_Is_First)
	{
		Default_Is_First = false;
		if (Converted_To_If_Else)
		{
			if (Is_First_Case)
			{
				statement_Result = Original_Indent + "{";
				Default_Is_First = true;
				return;
			}
			Processed_Data.Statement_Content_Buffer.Append("\r\n" + Original_Indent + "}");
			statement_Result = Original_Indent + General_Common.Else_Text;
			Case_Converted = true;
		}
	}
}

internal static class Flow_Control_Block_Closing
{
	/// <summary>
	/// Static state shared by every caller: the block most recently accepted by Close_Block, which
	/// Write_Block_Close then writes.
	/// </summary>
	private static Closing_Block_Info Last_Closed_Block;

	/// <summary>
	/// The stack's ToArray lists blocks innermost first, so the first loop found is the innermost
	/// and the search stops there. Its level counts from the outermost block: with 4 open blocks
	/// and the innermost loop at array index 1, Loop_Level is 4 - 1 = 3. With no enclosing loop
	/// nothing is marked.
	/// </summary>
	public static void Mark_Innermost_Loop(TokenSequencing.ProcessedData Processed_Data)
	{
		Flow_Control_Block_Tuple[] Blocks = Processed_Data.Flow_Control_Blocks.ToArray();
		for (int Block_Index = 0; Block_Index < Blocks.Length; Block_Index++)
		{
			if (Blocks[Block_Index].Block_Kind == Flow_Control_Block_Tuple_Kinds.DoWhileBlock ||
				Blocks[Block_Index].Block_Kind == Flow_Control_Block_Tuple_Kinds.ForBlock ||
				Blocks[Block_Index].Block_Kind == Flow_Control_Block_Tuple_Kinds.WhileBlock)
			{
				int Loop_Level = Processed_Data.Flow_Control_Blocks.Count - Block_Index;
				Conversion_Context.Current.Mark_Loop(Loop_Level, Processed_Data.Statement_Content_Buffer, false, "", true);
				return;
			}
		}
	}

	/// <summary>
	/// Writes the block Close_Block last recorded, so Close_Block must run for this brace first; a
	/// pending trailing comment goes after the close and is then cleared so it is written once.
	/// </summary>
	public static void Write_Block_Close(string Closing_Line, List<string> contentSections, int Section_Index, StringBuilder Output, ref string Trailing_Comment)
	{
		Last_Closed_Block.Write(Closing_Line, Output, contentSections, Section_Index);
		if (Trailing_Comment.Length > 0)
		{
			Output.Append(" " + Comment_Methods.Line_Comment_Start + Trailing_Comment);
			Trailing_Comment = "";
		}
	}

	/// <summary>
	/// Pops one block whenever any are open, even when Only_When_Waiting rejects it; a rejected
	/// block leaves every out flag false and Last_Closed_Block unchanged. An empty stack returns
	/// with all flags false.
	/// </summary>
	public static void Close_Block(TokenSequencing.ProcessedData Processed_Data, List<string> contentSections, int Section_Index, bool Only_When_Waiting,
		out bool Class_Closed, out bool Method_Closed, out bool Enum_Closed, out bool Interface_Closed, out bool Member_Body_Closed)
	{
		Class_Closed = false;
		Method_Closed = false;
		Enum_Closed = false;
		Interface_Closed = false;
		Member_Body_Closed = false;
		if (Processed_Data.Flow_Control_Blocks.Count == 0)
			return;
		Flow_Control_Block_Tuple Closed_Block = Processed_Data.Flow_Control_Blocks.Pop();
		if (!Only_When_Waiting || Closed_Block.Process_State == Processing_States.WaitingForClosingBrace)
		{
			switch (Closed_Block.Block_Kind)
			{
				case Flow_Control_Block_Tuple_Kinds.MethodBlock:
					// A method close reports both Method_Closed and Member_Body_Closed; no other
					// kind sets Member_Body_Closed here.
					Method_Closed = true;
					Member_Body_Closed = true;
					break;
				case Flow_Control_Block_Tuple_Kinds.EnumBlock:
					// Closing an enum ends enum mode on Processed_Data.
					Processed_Data.Is_Enum_Active = false;
					Enum_Closed = true;
					break;
				case Flow_Control_Block_Tuple_Kinds.InterfaceBlock:
					Interface_Closed = true;
					break;
				case Flow_Control_Block_Tuple_Kinds.ClassBlock:
					Class_Closed = true;
					break;
			}
			Last_Closed_Block = new Closing_Block_Info(Closed_Block.Label_Name, Closed_Block.Matching_Content, Closed_Block.Block_Kind);
		}
	}

	private sealed class Closing_Block_Info
	{
		private readonly Flow_Control_Block_Tuple_Kinds Block_Kind;
		private readonly string Matching_Content;
		private readonly string Label_Name;

		public Closing_Block_Info(string Label_Name, string Matching_Content, Flow_Control_Block_Tuple_Kinds Block_Kind)
		{
			this.Label_Name = Label_Name;
			this.Matching_Content = Matching_Content;
			this.Block_Kind = Block_Kind;
		}

		/// <summary>
		/// Output order is Matching_Content, then for a labelled loop the continue label, then the
		/// closing line, then the break label. For a while loop labelled outer, that gives the
		/// continue prefix, outer and continue suffix, the closing brace, then outer with the break
		/// suffix.
		/// </summary>
		public void Write(string Closing_Line, StringBuilder Output, List<string> contentSections, int Section_Index)
		{
			if (Matching_Content.Length > 0)
				Output.Append(Matching_Content);
			// The continue label sits before the loop's closing line, so a jump to it reaches the
			// next iteration; labelled non-loop blocks get only the break label.
			if (Is_Loop_Block(Block_Kind) && Label_Name.Length > 0)
				Append_Label(Output, Cpp_Syntax.Continue_Label_Prefix + Label_Name + Label_Suffixes.Continue_Suffix + ":", true, contentSections, Section_Index);
			Output.Append("\r\n" + Closing_Line);
			if (Label_Name.Length > 0)
				Append_Label(Output, Label_Name + Label_Suffixes.Break_Suffix + ":", false, contentSections, Section_Index);
		}

		private static bool Is_Loop_Block(Flow_Control_Block_Tuple_Kinds Kind)
		{
			return Kind == Flow_Control_Block_Tuple_Kinds.DoWhileBlock ||
				Kind == Flow_Control_Block_Tuple_Kinds.WhileBlock ||
				Kind == Flow_Control_Block_Tuple_Kinds.ForBlock;
		}

		/// <summary>
		/// A C++ label needs a statement after it, so ';' is added when forced, when no non-empty
		/// section follows, when the next one starts with '}', or when this is the last section;
		/// otherwise the next statement follows the label.
		/// </summary>
		private static void Append_Label(StringBuilder Output, string Label, bool Always_Terminate, List<string> contentSections, int Section_Index)
		{
			bool Needs_Semicolon = false;
			if (Always_Terminate)
				Needs_Semicolon = true;
			else if (Section_Index < contentSections.Count - 1)
			{
				int Next_Index = Conversion_Agent_Common.Next_Non_Empty_Index(contentSections, Section_Index + 1);
				if (Next_Index == -1)
					Needs_Semicolon = true;
				else if (String_Methods.Starts_With_At(contentSections[Next_Index], 0, '}', true))
					Needs_Semicolon = true;
			}
			else
				Needs_Semicolon = true;
			Output.Append("\r\n" + Label + (Needs_Semicolon ? ";" : ""));
		}
	}
}
