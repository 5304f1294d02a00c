/*
 * Closes converted code blocks in two steps that share one static field. PopBlock removes the top
 * entry of the state's block stack, sets out flags for the kind of block that ended and records
 * that entry's closing text and type. WriteClosingLine then appends the recorded closing text, any
 * non-brace remainder of the source line and a pending trailing comment. PopBlock must run before
 * WriteClosingLine, because the writer always uses the block recorded last.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace csharp_to_vb6_converter;

internal static class BlockCloser
{
    /// <summary>
    /// Written only by PopBlock and read only by WriteClosingLine. It stays null until the first
    /// recorded close, and it keeps the previous block when a pop records nothing.
    /// </summary>
    private static BlockCloser.ClosedBlock _lastClosedBlock;
    /// <summary>
    /// pendingComment must be non-null, since its Length is read. It is cleared after being
    /// appended with a separator prefix, so it is written only once.
    /// </summary>
    public static void WriteClosingLine(string line, StringBuilder output, bool keepSemicolon, ref string pendingComment)
    {
        _lastClosedBlock.Write(output, line, keepSemicolon);
        if (pendingComment.Length > 0)
        {
            output.Append(" " + _g273.Copyright_LorriVik_g276 + pendingComment);
            pendingComment = "";
        }
    }
    /// <summary>
    /// Every out flag starts false, and at most one becomes true, chosen by the popped block's
    /// type. Types outside the switch, such as if blocks, set none.
    /// </summary>
    public static void PopBlock(_g3420._g3422 state, List<string> lines, int lineIndex, bool onlyIfWaiting, out bool closedClass, out bool closedStruct, out bool closedMethod, out bool closedEnum, out bool closedInterface, out bool closedNamespace)
    {
        closedClass = false;
        closedStruct = false;
        closedMethod = false;
        closedEnum = false;
        closedInterface = false;
        closedNamespace = false;
        // An empty stack leaves every flag false and the last recorded block unchanged.
        if (state._g3425.Count == 0)
        {
            return;
        }
        BlockInfo block = state._g3425.Pop();
        // With onlyIfWaiting set, a block that is not waiting for its closing brace is still
        // removed from the stack. It sets no flag and is not recorded for writing.
        if (!onlyIfWaiting || block.State == Copyright_LorriVik_g1286.WaitingForClosingBrace)
        {
            switch (block.BlockType)
            {
                case _g3285.MethodBlock:
                case _g3285.OperatorBlock:
                    closedMethod = true;
                    break;
                case _g3285.EnumBlock:
                    // Enum and interface are the only cases that also clear a field on state
                    // beyond the pop.
                    state._g3434 = false;
                    closedEnum = true;
                    break;
                case _g3285.InterfaceBlock:
                    state._g3432 = false;
                    closedInterface = true;
                    break;
                case _g3285.ClassBlock:
                    closedClass = true;
                    break;
                case _g3285.StructBlock:
                    closedStruct = true;
                    break;
                case _g3285.NamespaceBlock:
                    closedNamespace = true;
                    break;
            }
            _lastClosedBlock = new BlockCloser.ClosedBlock(block.ClosingText, block.BlockType);
        }
    }
    private class ClosedBlock
    {
        private readonly _g3285 _blockType;
        private readonly string _closingText;
        public ClosedBlock(string closingText, _g3285 blockType)
        {
            _closingText = closingText;
            _blockType = blockType;
        }
        public void Write(StringBuilder output, string line, bool keepSemicolon)
        {
            // An empty closing text writes nothing for the block itself.
            if (_closingText.Length > 0)
            {
                output.Append(_closingText);
            }
            // A bare "}" or "};" line adds nothing more. Any other line is written on a new line
            // after the closing text, for example "});" stays "});" or becomes "})" when
            // keepSemicolon is false.
            if (line.Trim() != "}" && line.Trim() != "};")
            {
                if (keepSemicolon)
                {
                    output.Append("\r\n" + line);
                }
                else
                {
                    output.Append("\r\n" + line.TrimEnd(';'));
                }
            }
        }
    }
}
