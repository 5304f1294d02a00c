/// <summary>
/// Helpers that emit converted lines and close open blocks.
/// </summary>
internal static class BracketHelper
{
	public static void AppendConvertedLine(string converted, System.Text.StringBuilder convertedBuilder, ref string postIncrementOrDecrement, bool includeSemicolonForCasesStatements)
	{
		if (includeSemicolonForCasesStatements)
		{
			convertedBuilder.Append("\r\n" + converted);
		}
		else
		{
			// Trims every trailing semicolon, not just one.
			convertedBuilder.Append("\r\n" + converted.TrimEnd(new char[] {';'}));
		}
		if (postIncrementOrDecrement.Length > 0)
		{
			convertedBuilder.Append(" " + ConverterStrings.Separator + postIncrementOrDecrement);
			// Cleared so the pending increment or decrement is appended only once.
			postIncrementOrDecrement = "";
		}
	}
	public static void PopBracket(ConversionState.Context context, System.Collections.Generic.List<string> convertedFile, int indent, bool missingClosingBrace, out bool classTypeFound, out bool interfaceTypeFound, out bool methodBlockFoundEarly, out bool enumTypeFound, out bool namespaceFound)
	{
		classTypeFound = false;
		interfaceTypeFound = false;
		methodBlockFoundEarly = false;
		enumTypeFound = false;
		namespaceFound = false;

		// Empty stack leaves all flags false and pops nothing.
		if (context.BracketStack.Count == 0)
		{
			return;
		}
		BracketInfo bracketInfo = context.BracketStack.Pop();

		// When a closing brace is missing, only a bracket still waiting for its brace reports a
		// kind; others are popped silently with every flag false.
		if (!missingClosingBrace || bracketInfo.State == BracketState.WaitingForClosingBrace)
		{
			switch (bracketInfo.Kind)
			{
				case BlockKind.ConvertedLockBlock:
				case BlockKind.ExternBlock:
				case BlockKind.ExceptBlock:
				case BlockKind.GetBlock:
				case BlockKind.SetBlock:
				case BlockKind.IfBlock:
				case BlockKind.ElseIfBlock:
					break;

				case BlockKind.MethodBlock:
					methodBlockFoundEarly = true;
					break;

				case BlockKind.EnumBlock:
					enumTypeFound = true;
					break;

				case BlockKind.InterfaceBlock:
					interfaceTypeFound = true;
					break;

				case BlockKind.ClassBlock:
					classTypeFound = true;
					break;

				case BlockKind.NamespaceBlock:
					namespaceFound = true;
					break;

				default:
					break;
			}
		}
	}
}
