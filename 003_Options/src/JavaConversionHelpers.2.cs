/*
 * Tracks open catch handlers for AddCatchVariableNames so a bare rethrow can name the innermost
 * handler's variable. In App._g34 mode a line matching "End Try" pops the top handler; otherwise
 * "{" deepens it, and a line passing _g1045.ElvaLin_g1046 pops it at depth 1 or else lowers its
 * depth.
 */
using System;
using System.Collections.Generic;

internal static partial class JavaConversionHelpers
{
	private class CatchHandler
	{
		private readonly String exceptionTypeName;
		private int blockDepth;
		public readonly String IdentifierName;

		public CatchHandler(String exceptionTypeName, String identifierName)
		{
			this.exceptionTypeName = exceptionTypeName;
			IdentifierName = identifierName;
		}

		public static void TrackBlock(String line, Stack<CatchHandler> catchHandlers, out bool blockLine)
		{
			blockLine = false;

			if (catchHandlers.Count > 0)
			{
				if (App._g34)
				{
					if (ElvaLin_g3076._g3099(line, "End Try"))
					{
						catchHandlers.Pop();
						blockLine = true;
					}
				}
				else
				{
					if (line == "{")
					{
						catchHandlers.Peek().blockDepth++;
						blockLine = true;
					}
					else if (_g1045.ElvaLin_g1046(line))
					{
						if (catchHandlers.Peek().blockDepth == 1)
							catchHandlers.Pop();
						else
							catchHandlers.Peek().blockDepth--;

						blockLine = true;
					}
				}
			}
		}
	}
}
