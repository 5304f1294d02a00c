/*
 * Holds one entry of the block stack: its kind, its parsing state, an optional label and, for a
 * switch on an enum, the enum type used to rewrite case labels. DetermineSwitchEnumType must run
 * on the switch header before ConvertEnumCaseLabel changes anything.
 */
using System;

internal class CodeBlock
{
	public BlockType Type { get; private set; }
	public BlockState State { get; private set; }

	// type of the enum being switched on, if any
	private string SwitchEnumType = "";
	public readonly string Label = "";

	public CodeBlock(BlockType Type)
	{
		this.Type = Type;
		State = BlockState.HeaderState;
	}

	public CodeBlock(BlockType Type, string Label)
	{
		this.Type = Type;
		State = BlockState.HeaderState;
		this.Label = Label;
	}

	public CodeBlock(BlockType Type, BlockState State)
	{
		this.Type = Type;
		this.State = State;
	}

	/// <summary>
	/// MemberwiseClone gives a shallow copy, and since every field is a string or an enum the copy
	/// shares nothing that can change.
	/// </summary>
	public CodeBlock Copy
	{
		get
		{
			return (CodeBlock)MemberwiseClone();
		}
	}

	public void WaitForClosingBrace()
	{
		State = BlockState.WaitingForClosingBrace;
	}

	public void ElseIfToElse()
	{
		if (Type == BlockType.ElseIfBlock)
			Type = BlockType.ElseBlock;
	}

	public void ConvertEnumCaseLabel(ref string Line, out bool Converted)
	{
		Converted = false;
		// Converted becomes true for every line once an enum type is known, even when no '::' is
		// found and the line is left as it was.
		if (SwitchEnumType.Length > 0)
		{
			int ScopeIndex = TextSearch.IndexOf(Line, "::");
			if (ScopeIndex > -1)
			{
				string ConstantName = Line.Substring(ScopeIndex + "::".Length).TrimEnd(':', ' ');
				// If scope text is still left, only the part after its last '::' is kept, so
				// 'Color::Red' becomes 'Red'.
				int InnerScopeIndex = ConstantName.LastIndexOf("::", StringComparison.Ordinal);
				if (InnerScopeIndex > -1)
					ConstantName = ConstantName.Substring(InnerScopeIndex + "::".Length);
				string Replacement;
				if (Renames.TryGetReplacement(ConstantName, out Replacement))
					ConstantName = Replacement;
				Line = NamesOfTypes.LeadingWhitespace(Line) + Keywords.Case + " " + ConstantName + ":";
			}
			Converted = true;
		}
	}

	public void DetermineSwitchEnumType(ref string Line)
	{
		int ParenIndex = Line.IndexOf('(');
		string ExpressionType, UnusedFirst, UnusedSecond;
		if (Expressions.TryGetType(Parentheses.ContentAt(Line, ParenIndex), out ExpressionType, out UnusedFirst, out UnusedSecond, false, false) && ProjectTypes.Current.IsEnumType(ExpressionType))
			SwitchEnumType = ExpressionType;
	}
}
