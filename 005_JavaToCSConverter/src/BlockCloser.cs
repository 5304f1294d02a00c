/*
 * Handles the end of a converted block: PopBlock removes the innermost StatementBlock from the
 * file's block stack, reports through out flags which kind of construct ended, and saves that
 * block's label, pre-closing text and kind in a shared static field. WriteClosingBrace then writes
 * the brace from that saved record, so PopBlock must run first for the same brace. A labeled block
 * gets a break label after its brace, and a labeled loop also gets a continue label before it.
 * FlushLoopCode finds the nearest open loop and passes its depth to the converter.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class BlockCloser
{
	/// <summary>
	/// Written only by PopBlock and read only by WriteClosingBrace. It stays null until the first
	/// PopBlock call that gets past its early returns.
	/// </summary>
	private static ClosedBlock lastClosedBlock;

	public static void FlushLoopCode(ConversionContext.FileState fileState)
	{
		// Stack ToArray lists items from the top down, so index 0 is the innermost block and the
		// first loop found is the nearest enclosing one.
		StatementBlock[] blocks = fileState.Blocks.ToArray();
		for (int i = 0; i < blocks.Length; i++)
		{
			StatementBlock statementBlock = blocks[i];
			if (statementBlock.Kind == BlockType.DoWhileBlock || statementBlock.Kind == BlockType.ForBlock || statementBlock.Kind == BlockType.WhileBlock)
			{
				// Example: with 4 open blocks and the innermost one a loop (i = 0), depth is 4; if
				// the loop is second from the top (i = 1), depth is 3.
				int depth = fileState.Blocks.Count - i;
				Converter.Instance.FlushLoopCode(depth, fileState.Output, false, "", true);
				return;
			}
		}
	}


	public static void WriteClosingBrace(string closingLine, List<string> lines, int lineIndex, StringBuilder output, ref string pendingComment)
	{
		// Writes the pre-closing text, any labels and the brace line of the block most recently
		// popped.
		lastClosedBlock.Write(closingLine, output, lines, lineIndex);

		// The pending comment goes on the last line written, which is the break label if there is
		// one. It is cleared so it is written only once.
		if (pendingComment.Length > 0)
		{
			output.Append(" " + CommentHelper.LineCommentPrefix + pendingComment);
			pendingComment = "";
		}
	}


	public static void PopBlock(ConversionContext.FileState fileState, List<string> lines, int lineIndex, bool onlyIfWaitingForBrace, out bool closedClass, out bool closedMethod, out bool closedEnum, out bool closedInterface, out bool flushPendingWrites)
	{
		closedClass = false;
		closedMethod = false;
		closedEnum = false;
		closedInterface = false;
		flushPendingWrites = false;
		// With an empty stack all flags stay false and lastClosedBlock keeps its earlier record.
		if (fileState.Blocks.Count == 0)
		{
			return;
		}

		StatementBlock previousBlock = fileState.Blocks.Pop();

		// The block is already popped when this check runs, so a block not waiting for its brace
		// is still removed. Only the flags and lastClosedBlock stay unchanged.
		if (onlyIfWaitingForBrace)
		{
			if (previousBlock.State != BlockState.WaitingForClosingBrace)
			{
				return;
			}
		}

		switch (previousBlock.Kind)
		{
			case BlockType.MethodBlock:
				closedMethod = true;
				// Only a method close asks the caller to flush pending writes.
				flushPendingWrites = true;
				break;
			case BlockType.EnumBlock:
				// Leaving an enum block also clears the file-level enum flag.
				fileState.InEnum = false;
				closedEnum = true;
				break;
			case BlockType.InterfaceBlock:
				closedInterface = true;
				break;
			case BlockType.ClassBlock:
				closedClass = true;
				break;
			case BlockType.UnknownBlock:
			case BlockType.LockBlock:
			case BlockType.IfBlock:
			case BlockType.ElseIfBlock:
			case BlockType.ElseBlock:
			case BlockType.SwitchBlock:
			case BlockType.DoWhileBlock:
			case BlockType.WhileBlock:
			case BlockType.ForBlock:
			case BlockType.TryBlock:
			case BlockType.CatchBlock:
				break;
		}

		lastClosedBlock = new ClosedBlock(previousBlock.Label, previousBlock.PreClosingText, previousBlock.Kind);
	}

	private class ClosedBlock
	{
		private readonly string preClosingText;
		private readonly string label;
		private readonly BlockType kind;
		public ClosedBlock(string label, string preClosingText, BlockType kind)
		{
			this.label = label;
			this.preClosingText = preClosingText;
			this.kind = kind;
		}
		public void Write(string closingLine, StringBuilder output, List<string> lines, int lineIndex)
		{
			// Pre-closing text is placed directly before the line break that starts the closing
			// line.
			if (preClosingText.Length > 0)
			{
				output.Append(preClosingText);
			}
			if (IsLoop(kind))
			{
				if (label.Length > 0)
				{
					// The continue label sits inside the loop just before its brace and always
					// gets a semicolon, because a C# label must be followed by a statement and
					// here nothing follows it in the body.
					AppendLabel(output, CodeFormat.IndentUnit + label + LabelSuffixes.Continue + ":", true, lines, lineIndex);
				}
			}
			output.Append("\r\n" + closingLine);
			if (label.Length > 0)
			{
				// The break label follows the brace; whether it needs a semicolon depends on the
				// code that comes after it.
				AppendLabel(output, label + LabelSuffixes.Break + ":", false, lines, lineIndex);
			}
		}
		private static bool IsLoop(BlockType kind)
		{
			switch (kind)
			{
				case BlockType.DoWhileBlock:
				case BlockType.WhileBlock:
				case BlockType.ForBlock:
					return true;
			}
			return false;
		}
		private static void AppendLabel(StringBuilder output, string labelLine, bool forceSemicolon, List<string> lines, int lineIndex)
		{
			bool addSemicolon = false;
			if (forceSemicolon)
			{
				addSemicolon = true;
			}
			else
			{
				// A semicolon is added when the brace is on the last line, when no later code line
				// exists, or when the next code line starts with '}'. In each of these cases the
				// label would have no statement to attach to.
				if (lineIndex < lines.Count - 1)
				{
					int nextLoc = LineSearch.NextCodeLine(lines, lineIndex + 1);
					if (nextLoc == -1)
					{
						addSemicolon = true;
					}
					else if (StringUtilities.StartsWithToken(lines[nextLoc], 0, '}', true))
					{
						addSemicolon = true;
					}
				}
				else
				{
					addSemicolon = true;
				}
			}
			output.Append("\r\n" + labelLine + (addSemicolon ? ";" : ""));
		}
	}
}
