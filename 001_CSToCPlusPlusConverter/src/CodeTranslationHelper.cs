namespace CSharpToCPlusPlus;
/// <summary>
/// Decides which designer and web code-behind files need translating and whether a type lookup
/// should be translated, and rewrites nested enumerator and key/value collection types into generic
/// interface types.
/// </summary>
internal static class CodeTranslationHelper
{
	/// <summary>
	/// Checks whether a designer generated file needs to have code translated
	/// in order to prevent compile errors in the translated code.
	/// </summary>
	/// <param name="designerFile"> Path to the file </param>
	/// <returns> whether the file needs to be translated or not </returns>
	public static bool IsTranslatableDesignerFile(string designerFile)
	{
		// Project-level designer files (Application, Settings, Resources) are excluded even though
		// they end in ".designer" plus the source extension. An empty path returns false.
		return designerFile.Length > 0 && (designerFile.EndsWithIgnoreCase(".designer" + App.SourceFileExtension) && !designerFile.EndsWithIgnoreCase("Application.Designer" + App.SourceFileExtension) && !designerFile.EndsWithIgnoreCase("Settings.Designer" + App.SourceFileExtension) && !designerFile.EndsWithIgnoreCase("Resources.Designer" + App.SourceFileExtension));
	}

	/// <summary>
	/// Checks whether a file is a web file that's opened in the designer. </summary>
	/// <param name="file"> Path to the file </param>
	/// <returns> whether the file is a web file that's opened in the designer </returns>
	public static bool IsWebDesignerFile(string file)
	{
		if (file.Length == 0)
		{
			return false;
		}

		// Matches the page extension followed by a dot anywhere in the path, so "Default.aspx.cs"
		// and "Site.master.vb" qualify, but a bare "Default.aspx" does not.
		if (TextSearch.FindText(file, ".aspx.", 0, false, false) > -1 || TextSearch.FindText(file, ".asax.", 0, false, false) > -1 || TextSearch.FindText(file, ".ashx.", 0, false, false) > -1 || TextSearch.FindText(file, ".asmx.", 0, false, false) > -1 || TextSearch.FindText(file, ".ascx.", 0, false, false) > -1 || TextSearch.FindText(file, ".master.", 0, false, false) > -1)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Determines whether a given 'typeof' or 'GetType' invocation should be translated based on
	/// its context.  </summary>
	/// <param name="code"> The code containing the method call </param>
	/// <param name="targetName"> The expression used to invoke the method </param>
	/// <param name="startIndex"> The index of the start of the invocation </param>
	/// <returns>  whether the given method invocation should be translated </returns>
	public static bool ShouldTranslateTypeInvocation(string code, string targetName, int startIndex)
	{
		if (App.SourceIsCSharp)
		{
			// The invocation is already the operand of typeof( or GetType( in the source, so it is
			// left as written.
			if (code.Substring(0, startIndex).TrimTrailing().EndsWithOrdinal("typeof("))
			{
				return false;
			}
		}
		else if (App.SourceIsVisualBasic && code.Substring(0, startIndex).TrimTrailing().EndsWithOrdinal("GetType("))
		{
			return false;
		}

		int index = startIndex + targetName.Length;
		// Only a member access directly after the target (no whitespace) is inspected. Anything
		// else falls through to true.
		if (index + 1 < code.Length && code[index] == '.')
		{
			string nextMethodName = code.GetIdentifierAt(index + 1);
			if (App.SourceIsJava)
			{
				// Java enum conversion helpers on the target mean it stays untranslated.
				if (nextMethodName == "forValue" || nextMethodName == "valueOf")
				{
					return false;
				}
			}

			int followingIndex = index + 1 + nextMethodName.Length;
			if (followingIndex < code.Length)
			{
				// The member is not being invoked or indexed, so it is treated as a field or
				// nested member. In that case the call is kept only for the listed general-purpose
				// members.
				if (code[followingIndex] != '(' && code[followingIndex] != '[')
				{
					if (!App.SourceIsJava || (nextMethodName != "getValue" && nextMethodName != "compareTo"))
					{
						if (nextMethodName != "HasFlag" && nextMethodName != "HasValue" && nextMethodName != "CompareTo" && nextMethodName != "Equals" && nextMethodName != "GetHashCode" && nextMethodName != "GetType" && nextMethodName != "GetTypeCode" && nextMethodName != "ToString")
						{
							return false;
						}
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Translates Enumerators  </summary>
	/// <param name="code"> The code to translate Enumerators in </param>
	public static void TranslateEnumerators(ref string code)
	{
		string startSymbol, endSymbol;
		if (App.SourceIsVisualBasic)
		{
			startSymbol = "(Of ";
			endSymbol = ")";
		}
		else
		{
			startSymbol = "<";
			endSymbol = ">";
		}

		// Each section rescans the current code, because earlier replacements shift indices and
		// change the text.
		if (code.IndexOfOrdinal(".Enumerator") > -1)
		{
			if (code.IndexOfOrdinal("List") > -1 || code.IndexOfOrdinal("LinkedList") > -1) // optimization, only execute this code when needed
			{
				foreach (string collectionName in ListCollectionNames)
				{
					int matchIndex = -1;
					while ((matchIndex = code.FindIdentifier(collectionName, matchIndex + 1, true)) > -1)
					{
						if (App.CancelRequested)
						{
							return;
						}

						// The type-argument opener must follow the name immediately, so a longer
						// identifier ending in the same name is not rewritten.
						if (code.MatchesAt(matchIndex + collectionName.Length, startSymbol, true, true, true)) // prevents e.g. "StringList"
						{
							// startIndex points at "<" or "(Of ", so typeArgs keeps its brackets.
							// For example, "List<int>.Enumerator" becomes
							// "System.Collections.Generic.IEnumerator<int>".
							int startIndex = code.IndexOfOrdinal(startSymbol, matchIndex + collectionName.Length);
							int colonIndex;
							if (App.SourceIsVisualBasic)
							{
								colonIndex = BracketMatcher.FindClosingParenthesis(code, startIndex);
							}
							else
							{
								colonIndex = BracketMatcher.FindClosingAngleBracket(code, startIndex);
							}
							if (colonIndex > -1 && code.MatchesAt(colonIndex + 1, ".Enumerator", false, false, !App.SourceIsVisualBasic))
							{
								// The + 1 covers the closing bracket before ".Enumerator".
								int endIndex = colonIndex + ".Enumerator".Length + 1;

								string typeArgs = code.Substring(startIndex, 1 + colonIndex - startIndex);
								code = code.ReplaceRange(matchIndex, endIndex - matchIndex, "System.Collections.Generic.IEnumerator" + typeArgs);
							}
						}
					}
				}
			}
		}

		// This runs after the list pass, so "Dictionary<K, V>.Enumerator" is still intact here.
		if (code.IndexOfOrdinal(".Enumerator") > -1 && code.IndexOfOrdinal("Dictionary") > -1) // optimization, only execute this code when needed
		{
			foreach (string dictionaryName in DictionaryCollectionNames)
			{
				int matchIndex = -1;
				while ((matchIndex = code.FindIdentifier(dictionaryName, matchIndex + 1, true)) > -1)
				{
					if (App.CancelRequested)
					{
						return;
					}

					if (code.MatchesAt(matchIndex + dictionaryName.Length, startSymbol, true, true, true)) // prevents e.g. "StringDictionary"
					{
						int startIndex = code.IndexOfOrdinal(startSymbol, matchIndex + dictionaryName.Length);
						int colonIndex;
						if (App.SourceIsVisualBasic)
						{
							colonIndex = BracketMatcher.FindClosingParenthesis(code, startIndex);
						}
						else
						{
							colonIndex = BracketMatcher.FindClosingAngleBracket(code, startIndex);
						}
						if (colonIndex > -1 && code.MatchesAt(colonIndex + 1, ".Enumerator", false, false, !App.SourceIsVisualBasic))
						{
							int endIndex = colonIndex + ".Enumerator".Length + 1;

							string typeArgs = code.Substring(startIndex, 1 + colonIndex - startIndex);
							// typeArgs already includes its brackets, so "Dictionary<K,
							// V>.Enumerator" becomes
							// "System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<K,
							// V>>".
							code = code.ReplaceRange(matchIndex, endIndex - matchIndex, "System.Collections.Generic.IEnumerator" + startSymbol + "System.Collections.Generic.KeyValuePair" + typeArgs + endSymbol);
						}
					}
				}
			}
		}

		// The nested ".Enumerator" forms must be handled before the bare collection forms below.
		// Otherwise the second pass would match first and leave ".Enumerator" behind.
		string[] pairCollectionNames = new string[] {"KeyCollection", "ValueCollection"};

		foreach (string collectionName in pairCollectionNames)
		{
			int matchIndex = -1;
			// The search starts at the closing bracket, so any generic owner type is matched, not
			// just Dictionary.
			while ((matchIndex = code.FindText(endSymbol + "." + collectionName + ".Enumerator", matchIndex + 1, false, true)) > -1)
			{
				if (App.CancelRequested)
				{
					return;
				}
				int endSymbolIndex = code.LastIndexOfOrdinal(endSymbol, matchIndex);
				// Walks back from the closing bracket to its opener so the owner's identifier can
				// be read just before it.
				int colonIndex = BracketMatcher.FindOpeningBracket(code, endSymbolIndex);
				if (colonIndex > -1)
				{
					string ident = code.GetIdentifierBefore(colonIndex - 1);
					if (ident.Length > 0)
					{
						// Takes the last occurrence of the identifier before the opener, which is
						// where the replacement starts.
						int identStartIndex = code.LastIndexOfOrdinal(ident, colonIndex);

						string typeArgs = BracketMatcher.GetTypeArguments(code, colonIndex, endSymbolIndex);
						if (typeArgs.Length > 0)
						{
							if (App.SourceIsVisualBasic)
							{
								// GetTypeArguments leaves the VB "Of " keyword in place. It has to
								// be stripped so the first parameter is a bare type name.
								typeArgs = typeArgs.Substring("Of ".Length); // remove the "Of " keyword - needed for Visual Basic
							}

							string[] typeParams = TextSearch.SplitTopLevel(typeArgs, ',', false);
							// Only owners with exactly two top-level type arguments are rewritten.
							// Nested commas inside the arguments are not split. Other owners are
							// skipped and the search continues past them.
							if (typeParams.Length == 2)
							{
								string typeParam;
								if (collectionName == "KeyCollection")
								{
									// Keys use the first type argument, values the second. For
									// example, "Dictionary<string,
									// int>.ValueCollection.Enumerator" becomes
									// "System.Collections.Generic.IEnumerator<int>".
									typeParam = typeParams[0].Trim();
								}
								else
								{
									typeParam = typeParams[1].Trim();
								}
								string iterType = "System.Collections.Generic.IEnumerator" + startSymbol + typeParam + endSymbol;

								// The span ends after the closing bracket, the dot, the collection
								// name and ".Enumerator".
								int endIndex = matchIndex + endSymbol.Length + 1 + collectionName.Length + ".Enumerator".Length;
								code = code.ReplaceRange(identStartIndex, endIndex - identStartIndex, iterType);
							}
						}
					}
				}
			}
		}

		foreach (string collectionName in pairCollectionNames)
		{
			int matchIndex = -1;
			while ((matchIndex = code.FindText(endSymbol + "." + collectionName, matchIndex + 1, false, true)) > -1)
			{
				if (App.CancelRequested)
				{
					return;
				}
				int endSymbolIndex = code.LastIndexOfOrdinal(endSymbol, matchIndex);
				int colonIndex = BracketMatcher.FindOpeningBracket(code, endSymbolIndex);
				if (colonIndex > -1)
				{
					string ident = code.GetIdentifierBefore(colonIndex - 1);
					if (ident.Length > 0)
					{
						int identStartIndex = code.LastIndexOfOrdinal(ident, colonIndex);

						string typeArgs = BracketMatcher.GetTypeArguments(code, colonIndex, endSymbolIndex);
						if (typeArgs.Length > 0)
						{
							if (App.SourceIsVisualBasic)
							{
								typeArgs = typeArgs.Substring("Of ".Length); // Remove the "Of " keyword - needed for Visual Basic
							}

							string[] typeParams = TextSearch.SplitTopLevel(typeArgs, ',', false);
							if (typeParams.Length == 2)
							{
								string typeParam, setOrCollection;
								if (collectionName == "KeyCollection")
								{
									typeParam = typeParams[0].Trim();
									// Keys are unique, so key collections map to ISet while values
									// map to ICollection. For example, "Dictionary<K,
									// V>.KeyCollection" becomes
									// "System.Collections.Generic.ISet<K>".
									setOrCollection = "System.Collections.Generic.ISet";
								}
								else
								{
									typeParam = typeParams[1].Trim();
									setOrCollection = "System.Collections.Generic.ICollection";
								}
								string keyCollectionType = setOrCollection + startSymbol + typeParam + endSymbol;

								int endIndex = matchIndex + endSymbol.Length + 1 + collectionName.Length;
								code = code.ReplaceRange(identStartIndex, endIndex - identStartIndex, keyCollectionType);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Each list holds both the fully qualified and the short spelling, so either form found in the
	/// source is replaced.
	/// </summary>
	private static readonly System.Collections.Generic.List<string> ListCollectionNames = new System.Collections.Generic.List<string>() { "System.Collections.Generic.List", "List", "System.Collections.Generic.LinkedList", "LinkedList" };
	private static readonly System.Collections.Generic.List<string> DictionaryCollectionNames = new System.Collections.Generic.List<string>() {"System.Collections.Generic.Dictionary", "Dictionary" };
}
