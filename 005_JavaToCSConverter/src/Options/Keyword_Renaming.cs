/*
 * Validates the renaming token attached to identifiers and applies it to them. The token text and
 * its placement flag are kept in Configuration under string keys. ConvertIdentifier reads both
 * settings on every call, so values set through the properties apply to the next conversion.
 */
using ObriVan;

namespace Options
{
	public static class Keyword_Renaming
	{
		private const string TOKEN = "keyword_renaming_token";

		private const string DEFAULT_TOKEN = "_Keyword";

		/// <summary>
		/// Rejects empty text or any character other than letters, digits or underscore. A value
		/// equal to the previous one is also rejected, but the out flag lets callers tell
		/// "unchanged" apart from "invalid".
		/// </summary>
		public static bool Append_Keyword_is_Valid(string value, string previousAppendValue, out bool validInputButDidntChange)
		{
			validInputButDidntChange = false;
			if (value.Length == 0 || !Lang.StringHelper.AllCharactersAreLettersDigitsOrUnderscore(value))
				return false;

			if (value == previousAppendValue)
			{
				validInputButDidntChange = true;
				return false;
			}

			return true;
		}

		public static bool Append_Keyword_is_Valid(string value)
		{
			if (value.Length == 0 || !Lang.StringHelper.AllCharactersAreLettersDigitsOrUnderscore(value))
				return false;

			return true;
		}
		public static string ConvertIdentifier(string Identifier)
		{
			string NewIdentifier;
			if (Keyword_Renaming_Prefix_Instead_of_Suffix)
			{
				NewIdentifier = Identifier + Appended_Renaming_Keyword;
				// Substring(1) drops the first character. For "@class" with "_Keyword",
				// "@class_Keyword" becomes "class_Keyword".
				if (StringHelper.Contains(NewIdentifier, '@'))
				{
					NewIdentifier = NewIdentifier.Substring(1);
				}
			}
			else if (StringHelper.Contains(Identifier, '@'))
			{
				// For "@int" this gives "_Keywordint", with the leading character dropped.
				NewIdentifier = Appended_Renaming_Keyword + Identifier.Substring(1);
			}
			else
			{
				NewIdentifier = Appended_Renaming_Keyword + Identifier;
			}
			return NewIdentifier;
		}

		public static string Appended_Renaming_Keyword
		{
			get
			{
				return Configuration.GetStringValue(Keyword_Renaming.TOKEN, DEFAULT_TOKEN);
			}
			set
			{
				string NewValue = value;

				// An empty value is stored as the default token instead.
				if (NewValue.Length == 0)
				{
					NewValue = DEFAULT_TOKEN;
				}

				Configuration.SetStringValue(Keyword_Renaming.TOKEN, NewValue);
			}
		}

		private const string PREFIX_INSTEAD_OF_SUFFIX = "keyword_renaming_suffix";

		public static bool Keyword_Renaming_Prefix_Instead_of_Suffix
		{
			get
			{
				// The flag reads as true when no value has been stored.
				return Configuration.GetBooleanValue(PREFIX_INSTEAD_OF_SUFFIX, true);
			}
			set
			{
				Configuration.SetBooleanValue(PREFIX_INSTEAD_OF_SUFFIX, value);
			}
		}
	}
}
