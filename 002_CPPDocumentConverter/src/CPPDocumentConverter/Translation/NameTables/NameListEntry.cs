/*
 * Pairs a set of names with an enabled flag, both set once in the constructor.
 */
namespace CPPDocumentConverter.Translation.NameTables
{
	internal class NameListEntry
	{
		public readonly string[] Names;
		public readonly bool IsEnabled;

		public NameListEntry(string[] names, bool isEnabled)
		{
			this.Names = names;
			this.IsEnabled = isEnabled;
		}
	}
}
