/*
 * Holds a fixed begin and end line number passed in at construction.
 */
using System;

namespace lorrivik.Converter
{
    public sealed class CmdLineParams
    {
        public readonly int BeginLine;
        public readonly int EndLine;

        public CmdLineParams(int beginLine, int endLine)
        {
            BeginLine = beginLine;
            EndLine = endLine;
        }
    }
}
