/*
 * Writes converted lines into an output buffer and pops blocks off the conversion state's block
 * stack, reporting through out flags which kind of block was closed.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class BlockOutput
{
	/// <summary>
	/// Each line is prefixed with CRLF, so the buffer never ends with a newline; a pending comment
	/// goes at the end of that same line and is then cleared so it is written only once.
	/// </summary>
	public static void AppendLine(string Line, StringBuilder Output, ref string PendingComment, bool KeepSemicolon)
	{
		if (KeepSemicolon)
			Output.Append("\r\n" + Line);
		else
			Output.Append("\r\n" + Line.TrimEnd(';'));

		if (PendingComment.Length > 0)
		{
			Output.Append(" " + Comments.LineMarker + PendingComment);
			PendingComment = "";
		}
	}

	public static void CloseBlock(CodeConverter.ConversionState State, List<string> Lines, int LineIndex, bool OnlyIfWaitingForBrace, out bool ClosedClass, out bool ClosedInterface, out bool ClosedMethod, out bool ClosedEnum, out bool ClosedNamespace)
	{
		ClosedClass = false;
		ClosedInterface = false;
		ClosedMethod = false;
		ClosedEnum = false;
		ClosedNamespace = false;

		if (State.Blocks.Count == 0)
			return;

		// The block is popped before the brace check, so an early return still removes it from the
		// stack, with every flag left false.
		CodeBlock Block = State.Blocks.Pop();
		if (OnlyIfWaitingForBrace && Block.State != BlockState.WaitingForClosingBrace)
			return;

		switch (Block.Type)
		{
			case BlockType.MethodBlock:
				ClosedMethod = true;
				break;
			case BlockType.EnumBlock:
				ClosedEnum = true;
				break;
			case BlockType.InterfaceBlock:
				ClosedInterface = true;
				break;
			case BlockType.ClassBlock:
				ClosedClass = true;
				break;
			case BlockType.NamespaceBlock:
				ClosedNamespace = true;
				break;
		}
	}
}
