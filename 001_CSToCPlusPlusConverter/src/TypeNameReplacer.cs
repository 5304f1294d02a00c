/*
 * Replaces a type name in converted text with a fixed replacement in three passes: the full dotted
 * name, its "::" form, then the simple name. Each pass skips matches followed by '.' or ':' and
 * leaves the whole method as soon as App._g58 is set. When App.ElvaLin_g6 is set, each inserted
 * replacement is passed to _g313.ElvaLin_g316. GetReplacement answers the same question for a
 * single name without editing any text.
 */
using System;
namespace CSharpToCPlusPlus;

internal sealed class TypeNameReplacer
{

    private readonly string fullName;
    private readonly string simpleName;
    private readonly string replacement;
    public TypeNameReplacer (string fullName, string simpleName, string replacement)
    {
        this.fullName = fullName;
        this.replacement = replacement;
		this.simpleName = simpleName;
    }

    public string GetReplacement(string name)
    {
        // An undotted name gets "" when _g4670._g4317._g3570 is true, and the replacement only
        // when _g3930.ElvaLin_g4046 accepts it. A dotted name always gets the replacement.
        if (name.IndexOf('.') == -1)
        {
            if (_g4670._g4317._g3570(name))
                return "";
            if (_g3930.ElvaLin_g4046(name, name))
                return replacement;
            else
                return "";
        }
        return replacement;
    }

    public void Replace(ref string text)
    {
        string name = simpleName;
        // This substring check on the simple name also guards the full-name passes, so if the
        // simple name is absent, nothing is scanned.
        if (!text.Contains(name))
            return;
        string replacementText = replacement;
        if (replacementText.Length == 0)
            return;

		int startSearchIndex = -1;
		// After a replacement the search resumes one past the match start, inside the inserted
		// text.
		while ((startSearchIndex = ElvaLin_g3466._g3520(text, fullName, startSearchIndex + 1, true)) > -1)
		{
			if (App._g58)
				return;
			char nextChar = ElvaLin_g3466._g3535(text, startSearchIndex + fullName.Length);
			if (nextChar == '.' || nextChar == ':')
				continue;
			text = _g1083._g1085(text, startSearchIndex, fullName.Length, replacementText);
			if (App.ElvaLin_g6)
				_g313.ElvaLin_g316(replacementText);
		}

        if (fullName.IndexOf('.') > -1)
        {
        	string cppToken = fullName.Replace(".", "::");
        	startSearchIndex = -1;
        	while ((startSearchIndex = ElvaLin_g3466._g3520(text, cppToken, startSearchIndex + 1, true)) > -1)
        	{
        		if (App._g58)
        			return;
        		char nextChar = ElvaLin_g3466._g3535(text, startSearchIndex + cppToken.Length);
        		if (nextChar == '.' || nextChar == ':')
        			continue;
        		text = _g1083._g1085(text, startSearchIndex, cppToken.Length, replacementText);
        		// This pass moves the start to the last character of the inserted text, so the
        		// next search begins right after the replacement.
        		startSearchIndex += replacementText.Length - 1;
        		if (App.ElvaLin_g6)
        			_g313.ElvaLin_g316(replacementText);
        	}
        }

		startSearchIndex = -1;
		while ((startSearchIndex = ElvaLin_g3466._g3520(text, name, startSearchIndex + 1, true)) > -1)
		{
			if (App._g58)
				return;
			char nextChar = ElvaLin_g3466._g3535(text, startSearchIndex + name.Length);
			if (nextChar == '.' || nextChar == ':')
				continue;
			// In the simple-name pass, a true _g3570 ends the pass at the first eligible match.
			// Matches where _g3930._g4060 is true are skipped and left unchanged.
			if (_g4670._g4317._g3570(name))
				break;
			if (_g3930._g4060(text, startSearchIndex, name, false))
				continue;
			text = _g1083._g1085(text, startSearchIndex, name.Length, replacementText);
			if (App.ElvaLin_g6)
				_g313.ElvaLin_g316(replacementText);
		}
    }

}
