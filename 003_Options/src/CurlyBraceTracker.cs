/*
 * Supports the closing-brace step of line processing. One method appends a finished line to the
 * output buffer, with pending text added as a trailing comment. The other pops the innermost open
 * block and reports which kind of structural block just closed.
 */
using System.Collections.Generic;
using System.Text;

internal static class CurlyBraceTracker
{
    /// <summary>
    /// Each line is prefixed with CRLF rather than ending with one, so the buffer never ends in a
    /// line break. Trailing semicolons are stripped unless convertStaticToAttribute is set. A
    /// non-empty _updatePart is written once and then cleared, so it is not repeated on the next
    /// line.
    /// </summary>
    public static void AppendProcessedLine(string line, StringBuilder _processed, ref string _updatePart, bool convertStaticToAttribute)
    {
        if (convertStaticToAttribute)
            _processed.Append("\r\n" + line);
        else
            _processed.Append("\r\n" + line.TrimEnd(new char[] { ';' }));

        if (_updatePart.Length > 0)
        {
            _processed.Append(" " + App.CommentPrefix + _updatePart);
            _updatePart = "";
        }
    }
    /// <summary>
    /// The block is popped in every case, but all flags stay false for an empty stack, a
    /// control-flow or unlisted kind, or, when convertStaticToAttribute is set, a block not yet
    /// waiting for its brace. At most one flag becomes true.
    /// </summary>
    public static void PopBlock(CodeState _state, List<string> _lines, int i, bool convertStaticToAttribute, out bool isClass, out bool isInterface, out bool isMethod, out bool isEnum, out bool isNamespace)
    {
        isClass = false; isInterface = false; isMethod = false; isEnum = false; isNamespace = false;
        if (_state.Blocks.Count == 0)
            return;

        ClassType block = _state.Blocks.Pop();

        if (!convertStaticToAttribute || block.State == BlockState.WaitingForClosingBrace)
        {
            switch (block.Type)
            {
                case BlockType.ConvertedLockBlock:
                case BlockType.ExternBlock:
                case BlockType.ExceptBlock:
                case BlockType.IfBlock:
                case BlockType.ElseIfBlock:
                case BlockType.ElseBlock:
                case BlockType.SwitchBlock:
                case BlockType.DoWhileBlock:
                case BlockType.WhileBlock:
                case BlockType.ForBlock:
                case BlockType.TryBlock:
                case BlockType.CatchBlock:
                case BlockType.UnknownBlock:
                    return;
                case BlockType.MethodBlock:
                    isMethod = true;
                    break;
                case BlockType.EnumBlock:
                    isEnum = true;
                    break;
                case BlockType.InterfaceBlock:
                    isInterface = true;
                    break;
                case BlockType.ClassBlock:
                    isClass = true;
                    break;
                case BlockType.NamespaceBlock:
                    isNamespace = true;
                    break;
                default:
                    return;
            }
        }
    }
}
