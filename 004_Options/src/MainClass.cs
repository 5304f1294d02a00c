/*
 * Classifies a name by asking InfoClassInfo.Instance first and LanguageInstance.Instance second,
 * so the second source is only consulted when the first gives no answer. GetLanguageType falls
 * back only when the first returns None, and each boolean check returns true as soon as either
 * source says yes.
 */
using System;

internal static class MainClass
{
    public static DefinedObjectHasMethodSubstitutionLanguageType GetLanguageType(string name)
    {
        var languageType = InfoClassInfo.Instance.GetLanguageType(name);
        if (languageType == DefinedObjectHasMethodSubstitutionLanguageType.None)
        {
            languageType = LanguageInstance.Instance.GetLanguageType(name);
        }
        return languageType;
    }
    public static bool IsDefinedObject(string name)
    {
        // ReservedWords decides first: String or Object count as defined at once, and any other
        // type except None yields false.
        var languageType = ReservedWords.GetLanguageType(name);
        switch (languageType)
        {
            case DefinedObjectHasMethodSubstitutionLanguageType.String:
            case DefinedObjectHasMethodSubstitutionLanguageType.Object:
                return true;
        }
        if (languageType == DefinedObjectHasMethodSubstitutionLanguageType.None)
        {
            // A reserved word whose type is None is never treated as defined, whatever either
            // instance would say.
            if (ReservedWords.IsReserved(name))
            {
                return false;
            }
            if (InfoClassInfo.Instance.IsGeneralObject(name))
            {
                return true;
            }
            if (LanguageInstance.Instance.IsGeneralObject(name))
            {
                return true;
            }
            return false;
        }
        return false;
    }
    public static bool RegexIsMatch(string name, int index)
    {
        // The same index goes to both sources, and the second is asked only when the first does
        // not match.
        if (InfoClassInfo.Instance.RegexIsMatch(name, index))
        {
            return true;
        }
        if (LanguageInstance.Instance.RegexIsMatch(name, index))
        {
            return true;
        }
        return false;
    }
    public static bool IsStaticType(string name)
    {
        if (InfoClassInfo.Instance.IsStaticType(name))
        {
            return true;
        }
        if (LanguageInstance.Instance.IsStaticType(name))
        {
            return true;
        }
        return false;
    }
} // class MainClass
