using System;
using System.Text;
using DorbevoTokenizer_and_Parser;
using System.Windows.Forms;

namespace CSharpToCPlusPlus.Options
{
    public static class PreProcessingOptions
    {
        const string keyKeywordRenamingToken = "keyword_renaming_token";
        const string default_KeywordRenamingToken = "_Keyword";

        #region Keyword_Renaming_Token

        /// <summary>
        /// Validates that the user entered keyword or identifier token is valid to use in C#.  It can also check that the user didn't use the accepted valid symbol immediately as his token.  
        /// </summary>
        /// <param name="sUserToken">The user entered keyword/identifier token value.</param>
        /// <param name="sAcceptedToken">The currently in use accepted name for the user entered token.</param>
        /// <param name="fIsUsingCurrentSymbol">returns whether the user is simply trying to populate the UI with the current token.</param>
        public static bool ValidateStringIsKeyword( string sUserToken, string sAcceptedToken, out bool fIsUsingCurrentSymbol)
        {
            fIsUsingCurrentSymbol = false;
            if (sUserToken.Length == 0 || !CsTokenizer.IsIdentifier(sUserToken))
                return false;
            // The comparison is ordinal and case-sensitive. A match is reported as false with the
            // flag set, so callers can tell "unchanged" apart from "invalid".
            if (sUserToken == sAcceptedToken)
            {
                fIsUsingCurrentSymbol = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns whether an entered string is a language identifier or keyword and isn't empty string
        /// </summary>
        public static bool ValidateStringIsKeyword(string sUserToken)
        {
            if (sUserToken.Length == 0 || !CsTokenizer.IsIdentifier(sUserToken))
                return false;
            return true;
        }

        public static string translate_Keyword_Renaming_Token(string strText)
        {
            string sResult;
   
            // Any leading @ is dropped in both modes. With the default "_Keyword": suffix mode
            // turns "@class" into "class_Keyword", and prefix mode turns it into "_Keywordclass".
            if (KeywordRenamingSuffix)
            {
                sResult = strText + KeywordRenamingToken;
                if (sResult.StartsWith("@"))
                    sResult = sResult.Substring(1);
            }
            else
            {
                if (strText.StartsWith("@"))
                    sResult = KeywordRenamingToken + strText.Substring(1);
                else
                    sResult = KeywordRenamingToken + strText;
            }
            return sResult;
        }

        /// <summary>
        /// An empty value is never stored. It is replaced by "_Keyword", so the getter never
        /// returns an empty token.
        /// </summary>
        public static string KeywordRenamingToken { get { return PreferenceSettings.GetString(keyKeywordRenamingToken, default_KeywordRenamingToken); } set { string sValue = value; if (sValue.Length == 0) { sValue = default_KeywordRenamingToken; } PreferenceSettings.PutString(keyKeywordRenamingToken, sValue); } }

        #endregion

        #region keyword_renaming_suffix

        const string keyKeywordRenamingSuffix = "keyword_renaming_suffix";

        /// <summary>
        /// Defaults to true, so the token is appended rather than prepended.
        /// </summary>
        public static bool KeywordRenamingSuffix { get { return PreferenceSettings.GetBool(keyKeywordRenamingSuffix, true); } set { PreferenceSettings.PutBool(keyKeywordRenamingSuffix, value); } }

        #endregion
    }
}
