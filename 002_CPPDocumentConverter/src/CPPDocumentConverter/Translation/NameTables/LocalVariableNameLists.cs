/*
 * Declares an empty class with no members or behavior.
 */
using CPPDocumentConverter.Settings;

namespace CPPDocumentConverter.Translation.NameTables
{
	internal class LocalVariableNameLists
	{
	}
}
