// Helpers of the cout conversion (CoutConversion) and of the line pass's calls and operators.
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Renames the calls of a function that take the given number of arguments.
/// </summary>
internal static class FunctionRenamer
{
	public static void RenameCall(ref string line, string oldName, string newName, int argumentCount)
	{
		int start = 0;
		while ((start = line.IndexOf(oldName, start, System.StringComparison.Ordinal)) > -1)
		{
			int open = start + oldName.Length;
			while (open < line.Length && line[open] == ' ')
				open++;
			bool wordStart = start == 0 || !(char.IsLetterOrDigit(line[start - 1]) || line[start - 1] == '_' || line[start - 1] == '.' || line[start - 1] == ':');
			int close = open < line.Length && line[open] == '(' ? Brackets.FindClosingBracket(line, open) : -1;
			if (wordStart && close > -1)
			{
				string arguments = Brackets.GetBracketContents(line, open, close).Trim();
				int count = arguments.Length == 0 ? 0 : StringUtils.SplitAtTopLevel(arguments, ',', false).Length;
				if (count == argumentCount)
				{
					line = line.Substring(0, start) + newName + line.Substring(start + oldName.Length);
					start += newName.Length;
					continue;
				}
			}
			start = open;
		}
	}
}

internal static partial class MiscConversions
{
	/// <summary>
	/// A composite format item such as {0,-8:F2}: the width is negative when left-aligned, and the
	/// precision follows the format letter.
	/// </summary>
	public static string BuildFormatItem(int index, string width, char formatChar, string precision, bool unused1, bool leftAlign, bool unused2)
	{
		string item = "{" + index;
		if (width.Length > 0)
			item += "," + (leftAlign ? "-" : "") + width;
		if (formatChar != '\0')
			item += ":" + formatChar + precision;
		return item + "}";
	}
}
