/*
 * Holds one fixed set of find/replace values: statement text, search text, a start and end index,
 * two flags, two strings and a position. The constructor sets all of them once as readonly fields.
 */
namespace Extensions
{
    public class FindReplaceSnapshot
    {
        public readonly string Statement;
        public readonly string SearchText;
        public readonly int StartIndex;
        public readonly int EndIndex;
        public readonly bool FirstOption;
        public readonly bool SecondOption;
        public readonly string FirstValue;
        public readonly string SecondValue;
        public readonly int Position;

        public FindReplaceSnapshot(string statement, string searchText, int startIndex, int endIndex, bool firstOption, bool secondOption, string firstValue, string secondValue, int position)
        {
            Statement = statement;
            SearchText = searchText;
            StartIndex = startIndex;
            EndIndex = endIndex;
            FirstOption = firstOption;
            SecondOption = secondOption;
            FirstValue = firstValue;
            SecondValue = secondValue;
            Position = position;
        }

        /// <summary>
        /// Each read builds a new snapshot from the same field values; the string references are
        /// shared rather than duplicated.
        /// </summary>
        public FindReplaceSnapshot Copy
        {
            get
            {
                return new FindReplaceSnapshot(Statement, SearchText, StartIndex, EndIndex, FirstOption, SecondOption, FirstValue, SecondValue, Position);
            }
        }
    }
}
