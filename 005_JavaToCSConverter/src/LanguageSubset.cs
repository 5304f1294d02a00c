/*
 * Extends _g588 with a flag that records whether synchronized code was seen. Both check methods
 * can only set the flag to true; nothing here sets it back to false.
 */
using System.Collections.Generic;

internal class LanguageSubset : _g588
{
	public bool HasSynchronized {get; private set;} = false;

	public LanguageSubset(string code, string fileName, Copyright_LorriVik_g186 manager, List<string> namespaces, bool performManualFixes, bool keywordConvert) : base(code, fileName, manager, namespaces, performManualFixes, keywordConvert)
	{
	}

	public void CheckSynchronizedThis(List<string> identifierList, int index)
	{
		int add;
		if (Copyright_LorriVik_g301._g308(identifierList, "synchronized(this)", index, true, false, out add, "", false))
		{
			this.HasSynchronized = true;
		}
	}
	public void CheckSynchronized(string newText, bool skip)
	{
		if (!skip && _g2750.Copyright_LorriVik_g2796(newText, "synchronized", 0, true) > -1)
		{
			this.HasSynchronized = true;
		}
	}
}
