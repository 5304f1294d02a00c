internal static partial class BracketHelper
{
	/// <summary>
	/// Appends the converted text on a new CRLF-prefixed line, dropping trailing semicolons when
	/// the flag is false. A pending post-increment or decrement goes after a separator on the same
	/// line, then is cleared through the ref parameter so it is written only once.
	/// </summary>
	public static void AppendConvertedLine(string converted, System.Text.StringBuilder convertedBuilder, ref string postIncrementOrDecrement, bool includeSemicolonForCasesStatements)
	{
		if (includeSemicolonForCasesStatements)
		{
			convertedBuilder.Append("\r\n" + converted);
		}
		else
		{
			// TrimEnd strips every trailing ';', so "x;;" becomes "x".
			convertedBuilder.Append("\r\n" + converted.TrimEnd(new char[] {';'}));
		}
		if (postIncrementOrDecrement.Length > 0)
		{
			convertedBuilder.Append(" " + ConverterStrings.Separator + postIncrementOrDecrement);
			postIncrementOrDecrement = "";
		}
	}
	/// <summary>
	/// Pops the top bracket and reports its block kind through the out flags. All flags start false
	/// and stay false when the stack is empty.
	/// </summary>
	public static void PopBracket(LineConverter.LineConverterFields context, System.Collections.Generic.List<string> convertedFile, int indent, bool missingClosingBrace, out bool classTypeFound, out bool interfaceTypeFound, out bool methodBlockFoundEarly, out bool enumTypeFound, out bool namespaceFound)
	{
		classTypeFound = false;
		interfaceTypeFound = false;
		methodBlockFoundEarly = false;
		enumTypeFound = false;
		namespaceFound = false;

		if (context.BracketStack.Count == 0)
		{
			return;
		}
		BracketInfo bracketInfo = context.BracketStack.Pop();

		// With missingClosingBrace true, only a bracket still waiting for its closing brace sets a
		// flag, but the pop happens either way.
		if (!missingClosingBrace || bracketInfo.State == BracketState.WaitingForClosingBrace)
		{
			switch (bracketInfo.Kind)
			{
				// These kinds, like unlisted ones, leave every flag false.
				case CodeBlockType.ConvertedLockBlock:
				case CodeBlockType.ExternBlock:
				case CodeBlockType.ExceptBlock:
				case CodeBlockType.GetBlock:
				case CodeBlockType.SetBlock:
				case CodeBlockType.IfBlock:
				case CodeBlockType.ElseIfBlock:
					break;

				case CodeBlockType.MethodBlock:
					methodBlockFoundEarly = true;
					break;

				case CodeBlockType.EnumBlock:
					enumTypeFound = true;
					break;

				case CodeBlockType.InterfaceBlock:
					interfaceTypeFound = true;
					break;

				case CodeBlockType.ClassBlock:
					classTypeFound = true;
					break;

				case CodeBlockType.NamespaceBlock:
					namespaceFound = true;
					break;

				default:
					break;
			}
		}
	}
}
