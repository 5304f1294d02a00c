/*
 * Immutable record of one piece of text: the converted and original text, start and end indexes,
 * whether it is the first or last piece, the prefix and suffix around it, and its nesting depth.
 * Copy returns a new instance with every field value carried over unchanged.
 */
namespace CPPDocumentConverter.Translation.NameTables
{
	internal class TextSegment
	{
		public readonly string Text;
		public readonly string OriginalText;
		public readonly int StartIndex;
		public readonly int EndIndex;
		public readonly bool IsFirst;
		public readonly bool IsLast;
		public readonly string Prefix;
		public readonly string Suffix;
		public readonly int Depth;

		public TextSegment(string text, string originalText, int startIndex, int endIndex, bool isFirst, bool isLast, string prefix, string suffix, int depth)
		{
			this.Text = text;
			this.OriginalText = originalText;
			this.StartIndex = startIndex;
			this.EndIndex = endIndex;
			this.IsFirst = isFirst;
			this.IsLast = isLast;
			this.Prefix = prefix;
			this.Suffix = suffix;
			this.Depth = depth;
		}

		public TextSegment Copy
		{
			get
			{
				return new TextSegment(Text, OriginalText, StartIndex, EndIndex, IsFirst, IsLast, Prefix, Suffix, Depth);
			}
		}
	}
}
