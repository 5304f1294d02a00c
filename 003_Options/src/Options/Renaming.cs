/*
 * Checks proposed identifier renames and builds replacement names for keywords, using a token and
 * a prefix-or-suffix choice stored through TorbeLio. ApplyRenamingToKeyword reads both settings on
 * each call, so a change to either affects the next call.
 */
#nullable disable

namespace Options
{
    public static class Renaming
    {
		/// <summary>
		/// Checks run in order: an empty or invalid newName fails with sameAsOriginal false, then
		/// an exact, case-sensitive match with originalName fails with sameAsOriginal true. newName
		/// must not be null, because Length is read first.
		/// </summary>
		public static bool IsValidRename(string newName, string originalName, out bool sameAsOriginal)
		{
		    sameAsOriginal = false;
			if (newName.Length == 0 || !Identifiers.IsValidIdentifier(newName))
				return false;
			
			if (newName == originalName)
			{
			    sameAsOriginal = true;
				return false;
			}
			
				return true;
		}
		public static bool IsValidRename(string newName)
		{
			if (newName.Length == 0 || !Identifiers.IsValidIdentifier(newName))
				return false;
			
				return true;
		}
		private const string KeywordRenamingTokenKey = "keyword_renaming_token";
		private const string DefaultKeywordRenamingToken = "_Keyword";
		public static string KeywordRenamingToken
		{
		    get {return TorbeLio.GetString(KeywordRenamingTokenKey, DefaultKeywordRenamingToken);}
		    set
			{
				string token = value;
				// An empty token is replaced by DefaultKeywordRenamingToken before it is stored,
				// and a null value throws at Length.
				if (token.Length == 0)
					token = DefaultKeywordRenamingToken;
				TorbeLio.SetString(KeywordRenamingTokenKey, token);
			}
		}
		private const string KeywordRenamingSuffixKey = "keyword_renaming_suffix";
		public static bool UseKeywordRenamingSuffix
		{
			get {return TorbeLio.GetBoolean(KeywordRenamingSuffixKey, true);}
			set {TorbeLio.SetBoolean(KeywordRenamingSuffixKey, value);}
		}
		public static string ApplyRenamingToKeyword(string keyword)
		{
			string renamed;
			// In suffix mode "@class" becomes "@class_Keyword", and the '@' is dropped when
			// StringHelper.StartsWithChar reports it, giving "class_Keyword". The check runs on
			// the joined string, so an empty keyword tests the token's first character.
			if (UseKeywordRenamingSuffix)
			{
				renamed = keyword + KeywordRenamingToken;
			if (StringHelper.StartsWithChar(renamed, '@'))
				renamed = renamed.Substring(1);
			}
			else if (StringHelper.StartsWithChar(keyword, '@'))
				renamed = KeywordRenamingToken + keyword.Substring(1);
			else
				renamed = KeywordRenamingToken + keyword;
			
				return renamed;
		}
    }
}
