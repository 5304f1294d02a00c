/*
 * Closes blocks tracked on the conversion state's block stack and writes what goes around each
 * closing brace. PopBlock removes the top block, reports through its out flags whether a method,
 * enum, interface or class just ended, and records the block in the shared lastClosedBlock.
 * AppendClosingBrace then writes that record around the brace line, so PopBlock has to run before
 * AppendClosingBrace for the same brace. HandleBreak finds the loop a break belongs to and hands
 * its depth to the current conversion context.
 */
using System.Collections.Generic;
using System.Text;

internal static class BlockEndHandler
{
	/// <summary>
	/// Set only by PopBlock and read by AppendClosingBrace; it holds just the most recently closed
	/// block, not one record per brace.
	/// </summary>
	private static ClosedBlock lastClosedBlock;

	public static void HandleBreak(CodeConverter.ConversionState state)
	{
		BlockInfo[] blocks = state.BlockStack.ToArray();
		// The first loop-type entry in array order wins, and depth is the stack count minus its
		// index: with three blocks and a loop at index 1, depth 2 is passed. If no loop is found,
		// nothing is written.
		for (int blockIndex = 0; blockIndex < blocks.Length; blockIndex++)
		{
			if (blocks[blockIndex].Type == BlockType.DoWhileBlock || blocks[blockIndex].Type == BlockType.ForBlock || blocks[blockIndex].Type == BlockType.WhileBlock)
			{
				int depth = state.BlockStack.Count - blockIndex;
				ConversionContext.Current.HandleBreak(depth, state.Output, false, "", true);
				return;
			}
		}
	}

	public static void AppendClosingBrace(string line, List<string> lines, int lineIndex, StringBuilder output, ref string trailingComment)
	{
		lastClosedBlock.AppendTo(line, output, lines, lineIndex);
		// trailingComment is passed by ref and cleared here so the caller does not append the same
		// comment again.
		if (trailingComment.Length > 0)
		{
			output.Append(" " + App.CommentPrefix + trailingComment);
			trailingComment = "";
		}
	}

	public static void PopBlock(CodeConverter.ConversionState state, List<string> lines, int lineIndex, bool onlyIfWaitingForClosingBrace, out bool classEnded, out bool methodEnded, out bool enumEnded, out bool interfaceEnded, out bool memberEnded)
	{
		classEnded = false;
		methodEnded = false;
		enumEnded = false;
		interfaceEnded = false;
		memberEnded = false;

		if (state.BlockStack.Count == 0)
		{
			return;
		}

		// The block is popped even when onlyIfWaitingForClosingBrace skips it; in that case no
		// flag is set and lastClosedBlock still holds the previous block.
		BlockInfo block = state.BlockStack.Pop();
		if (!onlyIfWaitingForClosingBrace || block.Status == BlockStatus.WaitingForClosingBrace)
		{
			switch (block.Type)
			{
				case BlockType.MethodBlock:
					methodEnded = true;
					memberEnded = true;
					break;
				case BlockType.EnumBlock:
					state.InsideEnum = false;
					enumEnded = true;
					break;
				case BlockType.InterfaceBlock:
					interfaceEnded = true;
					break;
				case BlockType.ClassBlock:
					classEnded = true;
					break;
			}

			lastClosedBlock = new ClosedBlock(block.Label, block.TextBeforeClosingBrace, block.Type);
		}
	}

	private class ClosedBlock
	{
		private readonly BlockType type;
		private readonly string textBeforeClosingBrace;
		private readonly string label;

		public ClosedBlock(string label, string textBeforeClosingBrace, BlockType type)
		{
			this.label = label;
			this.textBeforeClosingBrace = textBeforeClosingBrace;
			this.type = type;
		}

		public void AppendTo(string line, StringBuilder output, List<string> lines, int lineIndex)
		{
			if (textBeforeClosingBrace.Length > 0)
			{
				output.Append(textBeforeClosingBrace);
			}

			// A labeled loop gets a continue label just inside its closing brace, and every
			// labeled block gets a break label right after the brace, so a jump to either label
			// lands at the loop end or past the block.
			if (IsLoop(type) && label.Length > 0)
			{
				AppendLabel(output, Indentation.Unit + label + ApplicationExtentions.ContinueLabelSuffix + ":", true, lines, lineIndex);
			}

			output.Append("\r\n" + line);

			if (label.Length > 0)
			{
				AppendLabel(output, label + ApplicationExtentions.BreakLabelSuffix + ":", false, lines, lineIndex);
			}
		}

		private static bool IsLoop(BlockType blockType)
		{
			return blockType == BlockType.DoWhileBlock || blockType == BlockType.WhileBlock || blockType == BlockType.ForBlock;
		}

		private static void AppendLabel(StringBuilder output, string labelLine, bool forceEmptyStatement, List<string> lines, int lineIndex)
		{
			// A label needs a statement after it, so ";" is added when forced (inside the brace),
			// when this is the last line, or when the next non-blank line is missing or starts
			// with '}'.
			bool addEmptyStatement = false;
			if (forceEmptyStatement)
			{
				addEmptyStatement = true;
			}
			else if (lineIndex < lines.Count - 1)
			{
				int nextLineIndex = LineHelper.NextNonBlankLine(lines, lineIndex + 1);
				if (nextLineIndex == -1)
				{
					addEmptyStatement = true;
				}
				else if (StringUtilities.StartsWithToken(lines[nextLineIndex], 0, '}', true))
				{
					addEmptyStatement = true;
				}
			}
			else
			{
				addEmptyStatement = true;
			}

			output.Append("\r\n" + labelLine + (addEmptyStatement ? ";" : ""));
		}
	}
}
