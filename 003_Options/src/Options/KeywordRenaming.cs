/*
 * Decides whether an identifier clashes with a keyword, using Keywords.IsKeyword, and builds a
 * replacement by joining the name with a token. RenameKeyword reads RenamingToken and UseSuffix
 * from TorbeLio on every call, so setting either one changes the next rename.
 */
using System.Windows.Forms;
using System.Runtime.Serialization.Json;

namespace Options
{
    internal static partial class KeywordRenaming
    {
        private const string RenamingTokenKey = "keyword_renaming_token";
        private const string DefaultRenamingToken = "_Keyword";

        public static bool RequiresRenaming(string name, string originalName, out bool isOriginalName)
        {
            isOriginalName = false;
            if (name.Length == 0 || !Keywords.IsKeyword(name))
                return false;
            // A keyword equal to originalName is left as it is and flagged through isOriginalName
            // instead of returning true.
            if (name == originalName)
            {
                isOriginalName = true;
                return false;
            }
            return true;
        }

        public static bool RequiresRenaming(string name)
        {
            if (name.Length == 0 || !Keywords.IsKeyword(name))
                return false;
            return true;
        }

        public static string RenameKeyword(string name)
        {
            string c;
            if (UseSuffix)
            {
                c = name + RenamingToken;
                // With the default suffix, '@class' becomes '@class_Keyword' and then
                // 'class_Keyword'; in prefix mode the '@' is cut first, giving '_Keywordclass'.
                if (StringHelper.StartsWithChar(c, '@'))
                    c = c.Substring(1);
            }
            else if (StringHelper.StartsWithChar(name, '@'))
                c = RenamingToken + name.Substring(1);
            else
                c = RenamingToken + name;
            return c;
        }

        public static string RenamingToken
        {
            get { return TorbeLio.GetString(RenamingTokenKey, DefaultRenamingToken); }
            set
            {
                string c = value;
                // An empty token is replaced by the default before storing, so this setter never
                // stores an empty token.
                if (c.Length == 0)
                {
                    c = DefaultRenamingToken;
                }
                TorbeLio.SetString(RenamingTokenKey, c);
            }
        }

        private const string UseSuffixKey = "keyword_renaming_suffix";
        public static bool UseSuffix
        {
            get { return TorbeLio.GetBool(UseSuffixKey, true); }
            set { TorbeLio.SetBool(UseSuffixKey, value); }
        }
    }
}
