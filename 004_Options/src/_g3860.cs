using System;
using System.Collections.Generic;

    internal static class _g3860
    {
        /// <summary>
        /// Static and shared by all callers; it is null until the first block is closed.
        /// </summary>
        private static ClosedBlock lastClosedBlock;

        public static void _g3865(string line, System.Text.StringBuilder output, bool keepSemicolon, ref string comment)
        {
            lastClosedBlock.Write(output, line, keepSemicolon);
            if (comment.Length > 0)
            {
                // A pending comment is appended after the _g323 separator and then cleared, so it
                // is written once.
                output.Append(" " + Copyright_LorriVik_g321._g323 + comment);
                comment = "";
            }
        }

        public static void Copyright_LorriVik_g3866(Copyright_LorriVik_g3966._g3968 state, List<string> lines, int lineIndex, bool onlyWaiting, out bool closedClass, out bool closedStruct, out bool closedMethod, out bool closedEnum, out bool closedInterface, out bool closedNamespace)
        {
            closedClass = false;
            closedStruct = false;
            closedMethod = false;
            closedEnum = false;
            closedInterface = false;
            closedNamespace = false;
            // An empty stack leaves every flag false and lastClosedBlock unchanged.
            if (state._g3970.Count == 0)
                return;
            _g3853 a = state._g3970.Pop();
            // The block is popped either way. When onlyWaiting is true and it is not waiting for a
            // closing brace, no flag is set and lastClosedBlock is kept.
            if (!onlyWaiting || a._g3857 == _g1803.WaitingForClosingBrace)
            {
                switch (a.Copyright_LorriVik_g3856)
                {
                    case _g3852.MethodBlock:
                    case _g3852.OperatorBlock:
                        closedMethod = true;
                        break;

                    case _g3852.EnumBlock:
                        // Closing an enum also resets state._g3985 to false.
                        state._g3985 = false;
                        closedEnum = true;
                        break;

                    case _g3852.InterfaceBlock:
                        closedInterface = true;
                        break;

                    case _g3852.ClassBlock:
                        closedClass = true;
                        break;

                    case _g3852.StructBlock:
                        closedStruct = true;
                        break;

                    case _g3852.NamespaceBlock:
                        closedNamespace = true;
                        break;

                    default:
                        break;
                }

                lastClosedBlock = new ClosedBlock(a._g3855, a.Copyright_LorriVik_g3856);
            }
        }

        private sealed class ClosedBlock
        {
            private readonly _g3852 blockType;
            private readonly string closingText;

            public ClosedBlock(string closingText, _g3852 blockType)
            {
                this.closingText = closingText;
                this.blockType = blockType;
            }

            public void Write(System.Text.StringBuilder output, string line, bool keepSemicolon)
            {
                if (closingText.Length > 0)
                    output.Append(closingText);
                // A line that is only "}" or "};" adds nothing after the closing text. Otherwise
                // the line follows a CRLF, and "} x;" with keepSemicolon false becomes "} x".
                if (line.Trim() != "}" && line.Trim() != "};")
                {
                    if (keepSemicolon)
                        output.Append("\r\n" + line);
                    else
                        output.Append("\r\n" + line.TrimEnd(';'));
                }
            }
        }

    }
