namespace CSharpToPython
{
	/// <summary>
	/// Searches of code text that step over string and character literals.
	/// </summary>
	internal static class StringHelpers
	{
		public static int IndexOf(string text, string token, int startIndex, bool wholeWord, bool skipLiterals)
		{
			char quote = '\0';
			for (int i = 0; i < text.Length; i++)
			{
				if (skipLiterals && StringUtils.InLiteral(text, ref i, ref quote))
					continue;
				if (i >= startIndex && string.CompareOrdinal(text, i, token, 0, token.Length) == 0
					&& (!wholeWord || (!IsWordChar(SafeCharAt(text, i - 1)) && !IsWordChar(SafeCharAt(text, i + token.Length)))))
					return i;
			}
			return -1;
		}

		public static bool StartsWith(string text, int startIndex, string token, bool skipWhitespace, bool ignoreWordBreak, bool ordinal)
		{
			while (skipWhitespace && startIndex < text.Length && char.IsWhiteSpace(text[startIndex]))
				startIndex++;
			if (string.Compare(text, startIndex, token, 0, token.Length, ordinal ? System.StringComparison.Ordinal : System.StringComparison.OrdinalIgnoreCase) != 0 || startIndex + token.Length > text.Length)
				return false;
			return ignoreWordBreak || !IsWordChar(SafeCharAt(text, startIndex + token.Length));
		}

		public static char CharAt(string text, int index) => SafeCharAt(text, index);

		public static char SafeCharAt(string text, int index) => index >= 0 && index < text.Length ? text[index] : '\0';

		internal static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_';
	}

	internal static class CodeHelpers
	{
		public static int IndexOf(string text, string token) => StringHelpers.IndexOf(text, token, 0, false, true);

		public static bool StartsWith(string text, string token) => text.StartsWith(token, System.StringComparison.Ordinal);
	}

	internal static class WordHelpers
	{
		/// <summary>
		/// The last word of the text before endIndex (-1: the whole text).
		/// </summary>
		public static string LastWordUsed(string text, int endIndex)
		{
			int end = endIndex < 0 ? text.Length : endIndex;
			while (end > 0 && !StringHelpers.IsWordChar(text[end - 1]))
				end--;
			int start = end;
			while (start > 0 && StringHelpers.IsWordChar(text[start - 1]))
				start--;
			return text.Substring(start, end - start);
		}
	}

	internal static class Misc
	{
		public static bool IsOperatorCharacter(char c) => "+-*/%&|^!~<>=?:".IndexOf(c) > -1 && c != '\0';
	}

	/// <summary>
	/// Angle brackets of generic type names, which are no operators.
	/// </summary>
	internal static class Sharp
	{
		/// <summary>
		/// The position of the '>' that closes the type argument list opened at position, or -1.
		/// </summary>
		public static int LineContinuesAboveReturningToPosition(string line, int position)
		{
			int depth = 0;
			for (int i = position; i < line.Length; i++)
			{
				char c = line[i];
				if (c == '<')
					depth++;
				else if (c == '>' && --depth == 0)
					return i;
				else if (!IsTypeArgumentChar(c))
					return -1;
			}
			return -1;
		}

		/// <summary>
		/// The position of the '<' that opens the type argument list closed at position, or -1.
		/// </summary>
		public static int LineContinuesBelowReturningToPosition(string line, int position)
		{
			int depth = 0;
			for (int i = position; i >= 0; i--)
			{
				char c = line[i];
				if (c == '>')
					depth++;
				else if (c == '<' && --depth == 0)
					return i > 0 && StringHelpers.IsWordChar(line[i - 1]) ? i : -1;
				else if (!IsTypeArgumentChar(c))
					return -1;
			}
			return -1;
		}

		private static bool IsTypeArgumentChar(char c) => StringHelpers.IsWordChar(c) || c == '.' || c == ',' || c == ' ' || c == '[' || c == ']' || c == '?';
	}
}
