/*
 * Keeps one static map from type patterns to replacement type text and applies it to source text.
 * Add and SetReplacements fill the map and Clear empties it. ConvertTypes scans code for each
 * pattern that has a non-empty replacement, rewriting whole-word matches and their generic
 * argument lists with the help of SplitGenericType and TryMatchParameters. FindPatterns works the
 * other way, from a replacement back to the patterns that produce it. The
 * AddExternalMemberReplacements methods use it to collect member groups into
 * ConversionContext.Current.ExternalMemberReplacements, which ApplyExternalMemberReplacements
 * later tries in turn. Every caller shares the map until it is cleared or swapped.
 */
using System;
using System.Collections.Generic;

public static partial class TypeReplacements
{
	/// <summary>
	/// Pattern text to replacement text; an empty replacement is stored but skipped by ConvertTypes
	/// and FindPatterns.
	/// </summary>
	private static Dictionary<string, string> _typeReplacements = new Dictionary<string, string>();

	public static void Clear()
	{
		_typeReplacements.Clear();
	}

	/// <summary>
	/// Generic arguments sit in round brackets in VB source and in angle brackets otherwise, so
	/// only that bracket kind is tested; true means position is not inside it.
	/// </summary>
	public static bool IsOutsideGenericBrackets(string text, int position)
	{
		return (App.SourceIsVB && !Brackets.IsInside(text, position, BracketKind.Round)) || (!App.SourceIsVB && !Brackets.IsInside(text, position, BracketKind.Angle));
	}

	public static void Add(string pattern, string replacement)
	{
		// The first replacement added for a pattern is kept; later ones for the same pattern are
		// dropped without notice.
		if (_typeReplacements.ContainsKey(pattern))
		{
			return;
		}

		_typeReplacements.Add(pattern, replacement);
	}

	/// <summary>
	/// Prefixes '@' to each dot-separated section of id, and of alias when it is non-empty, that is
	/// a reserved word or contextual keyword with TypeCategory.None. Sections already starting with
	/// '@' or having a category are kept as they are. C++ '::' is turned into dots first so the
	/// sections split. It is then restored on the alias when the target is C++, otherwise on the id
	/// when the source is C++. Example: if section b is reserved with no category, "a.b" becomes
	/// "a.@b".
	/// </summary>
	public static void EscapeReservedWords(ref string id, ref string alias)
	{
		if (App.SourceIsCpp)
		{
			id = id.Replace("::", ".");
		}

		string[] idSections = TextSearch.Split(id, '.', false);
		id = "";
		for (int i = 0; i < idSections.Length; i++)
		{
			if (i > 0)
			{
				id += ".";
			}

			if (StringHelper.StartsWithChar(idSections[i], '@'))
			{
				id += idSections[i];
			}
			else if (SyntaxTypes.IsReservedWord(idSections[i]))
			{
				if (TypeCategories.GetCategory(idSections[i]) == TypeCategory.None)
				{
					id += "@" + idSections[i];
				}
				else
				{
					id += idSections[i];
				}
			}
			else if (SyntaxTypes.IsContextualKeyword(idSections[i]))
			{
				if (TypeCategories.GetCategory(idSections[i]) == TypeCategory.None)
				{
					id += "@" + idSections[i];
				}
				else
				{
					id += idSections[i];
				}
			}
			else
			{
				id += idSections[i];
			}
		}

		if (alias.Length > 0)
		{
			if (App.TargetIsCpp)
			{
				alias = alias.Replace("::", ".");
			}

			string[] aliasSections = TextSearch.Split(alias, '.', false);
			alias = "";
			for (int i = 0; i < aliasSections.Length; i++)
			{
				if (i > 0)
				{
					alias += ".";
				}

				if (StringHelper.StartsWithChar(aliasSections[i], '@'))
				{
					alias += aliasSections[i];
				}
				else if (SyntaxTypes.IsReservedWord(aliasSections[i]))
				{
					if (TypeCategories.GetCategory(aliasSections[i]) == TypeCategory.None)
					{
						alias += "@" + aliasSections[i];
					}
					else
					{
						alias += aliasSections[i];
					}
				}
				else if (SyntaxTypes.IsContextualKeyword(aliasSections[i]))
				{
					if (TypeCategories.GetCategory(aliasSections[i]) == TypeCategory.None)
					{
						alias += "@" + aliasSections[i];
					}
					else
					{
						alias += aliasSections[i];
					}
				}
				else
				{
					alias += aliasSections[i];
				}
			}
		}

		if (App.TargetIsCpp)
		{
			alias = alias.Replace(".", "::");
		}
		else if (App.SourceIsCpp)
		{
			id = id.Replace(".", "::");
		}
	}

	/// <summary>
	/// Builds a new list of the keys on each call, so callers may change it without touching the
	/// map.
	/// </summary>
	public static List<string> Patterns
	{
		get
		{
			List<string> ids = new List<string>();
			foreach (string key in _typeReplacements.Keys)
			{
				ids.Add(key);
			}
			return ids;
		}
	}

	/// <summary>
	/// Linear scan of the values, so the cost grows with the number of patterns.
	/// </summary>
	public static bool ContainsReplacement(string replacement)
	{
		foreach (string pattern in _typeReplacements.Keys)
		{
			if (_typeReplacements[pattern] == replacement)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// An unknown pattern yields "", the same as a pattern stored with an empty replacement.
	/// </summary>
	public static string GetReplacement(string pattern)
	{
		if (_typeReplacements.ContainsKey(pattern))
		{
			return _typeReplacements[pattern];
		}
		return "";
	}

	/// <summary>
	/// Detects a match by running ConvertTypes, without qualifier conversion, on id plus parameters
	/// and comparing the text. Any change means some pattern applied, and the result is split back
	/// into id and parameters; unchanged text returns false with empty outputs.
	/// </summary>
	public static bool TryConvertType(string id, string parameters, out string newId, out string newParameters)
	{
		string idAndInheritance = id + parameters;
		string tempIdAndInheritance = idAndInheritance;
		if (App.SourceIsCpp)
		{
			ConvertTypes(ref tempIdAndInheritance, false);
		}
		else
		{
			ConvertTypes(ref tempIdAndInheritance, false);
		}
		if (tempIdAndInheritance != idAndInheritance)
		{
			string inheritanceColon;
			Inheritance.SplitType(tempIdAndInheritance, out newId, out newParameters, out inheritanceColon);
			// With App.SwitchGenericBrackets the new argument list is put back into the bracket
			// style of the input; for example, input "(Of T)" whose result came back as "<T>" is
			// turned into round brackets again.
			if (App.SwitchGenericBrackets && newParameters.Length > 0)
			{
				if (StringHelper.StartsWithChar(newParameters, '<') && StringHelper.StartsWithChar(parameters, '('))
				{
					newParameters = GenericConverter.ToRoundBrackets(newParameters);
				}
				else if (StringHelper.StartsWithChar(newParameters, '(') && StringHelper.StartsWithChar(parameters, '<'))
				{
					newParameters = GenericConverter.ToAngleBrackets(newParameters);
				}
			}
			return true;
		}
		else
		{
			newId = "";
			newParameters = "";
			return false;
		}
	}

	/// <summary>
	/// Reverse lookup: collects every pattern whose replacement produces the given id and parameter
	/// text, so several patterns may be returned.
	/// </summary>
	public static List<string> FindPatterns(string id, string parameterText)
	{
		List<string> results = new List<string>();

		// Null when parameterText is empty or not wrapped in '<...>' or '(Of ...)'; a generic
		// replacement can then never match.
		string[] parameters = SplitParameterList(parameterText);

		foreach (string pattern in _typeReplacements.Keys)
		{
			string replacement = _typeReplacements[pattern];
			if (replacement.Length > 0)
			{
				// A replacement with no generic marker for the target language matches only an
				// exact id with no parameter text at all.
				if ((App.TargetIsVB && !replacement.Contains("(Of ")) || (!App.TargetIsVB && replacement.IndexOf('<') == -1))
				{
					if (id == replacement && parameterText.Length == 0)
					{
						results.Add(pattern);
					}
				}
				else if (parameters != null)
				{
					string replacementId;
					string parameterMark;
					string[] patternParameters;
					SplitGenericType(replacement, out replacementId, out parameterMark, out patternParameters);
					if (replacementId == id)
					{
						// Counts must agree, and each position matches when the pattern holds the
						// wildcard "?", the texts are equal, or both have the same TypeCategory
						// other than None. Example for a non-VB target: replacement "List<?>" with
						// id "List" and parameterText "<int>" matches, and its pattern is
						// returned.
						bool mismatch = false;
						if (patternParameters.Length == parameters.Length)
						{
							for (int j = 0; j < patternParameters.Length; j++)
							{
								string patternParameter = patternParameters[j].Trim();
								string parameter = parameters[j].Trim();
								if (patternParameter != "?")
								{
									if (parameter != patternParameter)
									{
										TypeCategory parameterCategory = TypeCategories.GetCategory(parameter);
										TypeCategory patternParameterCategory = TypeCategories.GetCategory(patternParameter);
										if (parameterCategory == TypeCategory.None || parameterCategory != patternParameterCategory)
										{
											mismatch = true;
											break;
										}
									}
								}
							}
						}
						else
						{
							mismatch = true;
						}
						if (!mismatch)
						{
							results.Add(pattern);
						}
					}
				}
			}
		}

		return results;
	}

	public static Dictionary<string, string> ReplacementsCopy
	{
		get
		{
			// A fresh dictionary with the same entries; changing it leaves the stored map
			// untouched.
			Dictionary<string, string> typeReplacementsCopy = new Dictionary<string, string>();
			foreach (string pattern in _typeReplacements.Keys)
			{
				typeReplacementsCopy.Add(pattern, _typeReplacements[pattern]);
			}
			return typeReplacementsCopy;
		}
	}

	public static void SetReplacements(Dictionary<string, string> replacements)
	{
		// Stores the given dictionary object itself, so later Add or Clear calls change the
		// caller's dictionary too, and the caller's own changes show here.
		_typeReplacements = replacements;
	}

	/// <summary>
	/// Rewrites code in place one pattern at a time, in the dictionary's enumeration order, so the
	/// output of one pattern is the input of the next. Each pattern gets up to three passes:
	/// whole-word matches of its id, the same id with '::' for scope-operator sources, and the last
	/// section of a qualified id. A match is replaced only if TryMatchParameters accepts the
	/// argument list that follows it. Cancellation returns at once and leaves code partly
	/// converted.
	/// </summary>
	public static void ConvertTypes(ref string code, bool convertQualifiers = false)
	{
		// Empty text and a lone brace contain no types to convert.
		if (code.Length == 0 || code.Trim() == "{" || code.Trim() == "}")
		{
			return;
		}

		// Replacement texts written so far in this call, used to skip patterns whose id begins
		// them.
		HashSet<string> typesConverted = new HashSet<string>();
		foreach (string pattern in _typeReplacements.Keys)
		{
			if (_typeReplacements[pattern].Length > 0)
			{
				string replacement;
				if (App.TargetIsCpp)
				{
					replacement = _typeReplacements[pattern].Replace(".", "::");
				}
				else
				{
					replacement = _typeReplacements[pattern];
				}
				string idPattern;
				string parameterMarkPattern;
				string[] parametersPattern;
				TypeReplacements.SplitGenericType(PatternText.Normalize(pattern), out idPattern, out parameterMarkPattern, out parametersPattern);
				string idReplacement;
				string parameterMarkReplacement;
				string[] parametersReplacement;
				TypeReplacements.SplitGenericType(replacement, out idReplacement, out parameterMarkReplacement, out parametersReplacement);
				// Skips this pattern if an earlier replacement begins with its id and marker
				// followed by a separator. For example, once "A.B" has been written, the whole
				// pattern "A" is skipped for this code, so that text is not turned into "X.B".
				bool patternIdAlreadyConverted = false;
				if (App.SourceUsesScopeOperator)
				{
					foreach (string typeConverted in typesConverted)
					{
						if (StringHelper.StartsWithText(typeConverted, idPattern + parameterMarkPattern + "."))
						{
							patternIdAlreadyConverted = true;
							break;
						}
						else if (StringHelper.StartsWithText(typeConverted, idPattern.Replace(".", "::") + parameterMarkPattern.Replace(".", "::") + "::"))
						{
							patternIdAlreadyConverted = true;
							break;
						}
					}
				}
				else
				{
					foreach (string typeConverted in typesConverted)
					{
						if (StringHelper.StartsWithText(typeConverted, idPattern + parameterMarkPattern + "."))
						{
							patternIdAlreadyConverted = true;
							break;
						}
					}
				}
				if (!patternIdAlreadyConverted)
				{
					int pos = -1;
					// Each search resumes at pos + 1, which lies inside any text just written at
					// pos.
					while ((pos = TextSearch.IndexOfWord(code, idPattern, pos + 1, true)) > -1)
					{
						if (App.CancelRequested)
						{
							return;
						}

						// Check for the scope resolution operator (::).
						if (App.SourceIsCpp)
						{
							// With convertQualifiers in C++ source, "X::X" has both halves
							// replaced, and an id followed by "::" is replaced alone as a
							// qualifier, skipping the argument-list check.
							if (convertQualifiers)
							{
								if (TextSearch.MatchesAt(code, pos, idPattern + "::" + idPattern, false, false, true))
								{
									code = TextSearch.ReplaceAt(code, pos, (idPattern + "::" + idPattern).Length, replacement + "::" + replacement);
									pos += idPattern.Length;
									continue;
								}
								int i = pos + idPattern.Length;
								if (TextSearch.MatchesAt(code, i, "::", false, true, true))
								{
									code = TextSearch.ReplaceAt(code, pos, idPattern.Length, replacement);
									continue;
								}
							}
						}

						if (Identifiers.IsWholeWord(code, pos, idPattern, false))
						{
							int replacementParameterMarkPos;
							int replacementParameterMarkEndPos;
							string idAddedParameters;
							bool alreadyConverted;
							// The argument list after the id is edited before the id itself, so
							// pos still points at the id when it is replaced.
							if (TryMatchParameters(code, pos + idPattern.Length, parametersPattern, parametersReplacement, out replacementParameterMarkPos, out replacementParameterMarkEndPos, out idAddedParameters, out alreadyConverted))
							{
								// The new list is written in the source's bracket style, either
								// over an existing list or inserted right after the id. A Java
								// "<>" passes here with nothing added and stays "<>". With nothing
								// to add otherwise, an existing list is removed.
								if (idAddedParameters.Length > 0 || (App.SourceIsJava && alreadyConverted))
								{
									if (replacementParameterMarkPos > -1 && replacementParameterMarkEndPos > -1)
									{
										if (App.SourceIsVB)
										{
											code = TextSearch.ReplaceAt(code, replacementParameterMarkPos, 1 + replacementParameterMarkEndPos - replacementParameterMarkPos, "(Of " + idAddedParameters + ")");
										}
										else
										{
											code = TextSearch.ReplaceAt(code, replacementParameterMarkPos, 1 + replacementParameterMarkEndPos - replacementParameterMarkPos, "<" + idAddedParameters + ">");
										}
									}
									else if (App.SourceIsVB)
									{
										code = code.Insert(pos + idPattern.Length, "(Of " + idAddedParameters + ")");
									}
									else
									{
										code = code.Insert(pos + idPattern.Length, "<" + idAddedParameters + ">");
									}
								}
								else if (replacementParameterMarkPos > -1 && replacementParameterMarkEndPos > -1)
								{
									code = code.Remove(replacementParameterMarkPos, 1 + replacementParameterMarkEndPos - replacementParameterMarkPos);
								}

								int posAfter = pos + idPattern.Length;
								// A replacement ending in '?' loses the '?' when a '.' follows, so
								// "T?" is not written before a member access.
								if (StringHelper.EndsWithChar(idReplacement, '?') && posAfter < code.Length && code[posAfter] == '.')
								{
									code = TextSearch.ReplaceAt(code, pos, idPattern.Length, idReplacement.TrimEnd('?'));
								}
								else
								{
									code = TextSearch.ReplaceAt(code, pos, idPattern.Length, idReplacement);
								}

								if (!typesConverted.Contains(replacement))
								{
									typesConverted.Add(replacement);
								}
							}
						}
					}

					// double-check for types using the scope resolution operator
					if (App.SourceUsesScopeOperator)
					{
						// Same pass as above with the id's dots written as '::'; here a trailing
						// '?' is also dropped before ':'.
						string scopeResolutionOperatorPattern = idPattern.Replace(".", "::");
						pos = -1;
						while ((pos = TextSearch.IndexOfWord(code, scopeResolutionOperatorPattern, pos + 1, true)) > -1)
						{
							if (App.CancelRequested)
							{
								return;
							}

							if (Identifiers.IsWholeWord(code, pos, scopeResolutionOperatorPattern, false))
							{
								int replacementParameterMarkPos;
								int replacementParameterMarkEndPos;
								string idAddedParameters;
								bool alreadyConverted;
								if (TryMatchParameters(code, pos + scopeResolutionOperatorPattern.Length, parametersPattern, parametersReplacement, out replacementParameterMarkPos, out replacementParameterMarkEndPos, out idAddedParameters, out alreadyConverted))
								{
									if (idAddedParameters.Length > 0 || (App.SourceIsJava && alreadyConverted))
									{
										if (replacementParameterMarkPos > -1 && replacementParameterMarkEndPos > -1)
										{
											if (App.SourceIsVB)
											{
												code = TextSearch.ReplaceAt(code, replacementParameterMarkPos, 1 + replacementParameterMarkEndPos - replacementParameterMarkPos, "(Of " + idAddedParameters + ")");
											}
											else
											{
												code = TextSearch.ReplaceAt(code, replacementParameterMarkPos, 1 + replacementParameterMarkEndPos - replacementParameterMarkPos, "<" + idAddedParameters + ">");
											}
										}
										else if (App.SourceIsVB)
										{
											code = code.Insert(pos + scopeResolutionOperatorPattern.Length, "(Of " + idAddedParameters + ")");
										}
										else
										{
											code = code.Insert(pos + scopeResolutionOperatorPattern.Length, "<" + idAddedParameters + ">");
										}
									}
									else if (replacementParameterMarkPos > -1 && replacementParameterMarkEndPos > -1)
									{
										code = code.Remove(replacementParameterMarkPos, 1 + replacementParameterMarkEndPos - replacementParameterMarkPos);
									}

									int posAfter = pos + scopeResolutionOperatorPattern.Length;
									if (StringHelper.EndsWithChar(idReplacement, '?') && posAfter < code.Length)
									{
										if (code[posAfter] == '.' || code[posAfter] == ':')
										{
											code = TextSearch.ReplaceAt(code, pos, scopeResolutionOperatorPattern.Length, idReplacement.TrimEnd('?'));
										}
										else
										{
											code = TextSearch.ReplaceAt(code, pos, scopeResolutionOperatorPattern.Length, idReplacement);
										}
									}
									else
									{
										code = TextSearch.ReplaceAt(code, pos, scopeResolutionOperatorPattern.Length, idReplacement);
									}

									if (!typesConverted.Contains(replacement))
									{
										typesConverted.Add(replacement);
									}
								}
							}
						}
					}

					// double-check for the last section of qualified types
					if (idPattern.IndexOf('.') > -1 || (App.SourceIsCpp && idPattern.Contains("::")))
					{
						// For a qualified id such as "N.T", the bare last section "T" is searched
						// as well when TypeCategories.AllowsLastSectionMatch permits.
						string lastIdSection = Inheritance.GetLastSection(idPattern);
						if (TypeCategories.AllowsLastSectionMatch(lastIdSection, idPattern))
						{
							int posLastSection = -1;
							while ((posLastSection = TextSearch.IndexOfWord(code, lastIdSection, posLastSection + 1, true)) > -1)
							{
								if (App.CancelRequested)
								{
									return;
								}

								int replacementParameterMarkPos;
								int replacementParameterMarkEndPos;
								string idAddedParameters;
								bool alreadyConverted;
								if (TryMatchParameters(code, posLastSection + lastIdSection.Length, parametersPattern, parametersReplacement, out replacementParameterMarkPos, out replacementParameterMarkEndPos, out idAddedParameters, out alreadyConverted))
								{
									if (idAddedParameters.Length > 0 || (App.SourceIsJava && alreadyConverted))
									{
										if (replacementParameterMarkPos > -1 && replacementParameterMarkEndPos > -1)
										{
											if (App.SourceIsVB)
											{
												code = TextSearch.ReplaceAt(code, replacementParameterMarkPos, 1 + replacementParameterMarkEndPos - replacementParameterMarkPos, "(Of " + idAddedParameters + ")");
											}
											else
											{
												code = TextSearch.ReplaceAt(code, replacementParameterMarkPos, 1 + replacementParameterMarkEndPos - replacementParameterMarkPos, "<" + idAddedParameters + ">");
											}
										}
										else if (App.SourceIsVB)
										{
											code = code.Insert(posLastSection + lastIdSection.Length, "(Of " + idAddedParameters + ")");
										}
										else
										{
											code = code.Insert(posLastSection + lastIdSection.Length, "<" + idAddedParameters + ">");
										}
									}
									else if (replacementParameterMarkPos > -1 && replacementParameterMarkEndPos > -1)
									{
										code = code.Remove(replacementParameterMarkPos, 1 + replacementParameterMarkEndPos - replacementParameterMarkPos);
									}

									if (Identifiers.IsWholeWord(code, posLastSection, lastIdSection, false))
									{
										// If the code contains a class, struct or interface
										// keyword of the source language anywhere, it counts as a
										// type declaration and gets only the last section of the
										// replacement, so a declared name stays unqualified.
										bool isTypeDeclaration = false;
										if (App.SourceIsJava)
										{
											isTypeDeclaration = (TextSearch.IndexOfWord(code, "class", 0, true) > -1 || TextSearch.IndexOfWord(code, "interface", 0, true) > -1);
										}
										else if (App.SourceIsCSharp)
										{
											isTypeDeclaration = (TextSearch.IndexOfWord(code, "class", 0, true) > -1 || TextSearch.IndexOfWord(code, "struct", 0, true) > -1 || TextSearch.IndexOfWord(code, "interface", 0, true) > -1);
										}
										else if (App.SourceIsVB)
										{
											isTypeDeclaration = (TextSearch.IndexOfWord(code, "Class", 0, true) > -1 || TextSearch.IndexOfWord(code, "Structure", 0, true) > -1 || TextSearch.IndexOfWord(code, "Interface", 0, true) > -1);
										}
										else if (App.SourceIsCpp)
										{
											isTypeDeclaration = (TextSearch.IndexOfWord(code, "class", 0, true) > -1 || TextSearch.IndexOfWord(code, "struct", 0, true) > -1);
										}
										if (isTypeDeclaration)
										{
											// Get the replacement's last simple id.
											string lastReplacementSimpleId = Inheritance.GetLastSection(idReplacement);
											code = TextSearch.ReplaceAt(code, posLastSection, lastIdSection.Length, lastReplacementSimpleId);
										}
										else
										{
											int posAfter = posLastSection + lastIdSection.Length;
											if (StringHelper.EndsWithChar(idReplacement, '?') && posAfter < code.Length && code[posAfter] == '.')
											{
												code = TextSearch.ReplaceAt(code, posLastSection, lastIdSection.Length, idReplacement.TrimEnd('?'));
											}
											else
											{
												code = TextSearch.ReplaceAt(code, posLastSection, lastIdSection.Length, idReplacement);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Strips the outer '&lt;' and '&gt;' or "(Of " and ')' and splits the rest on commas. Example:
	/// "(Of A, B)" has length 9, so the substring starts at 4 with length 9 - 1 - 4 = 4, giving "A,
	/// B".
	/// </summary>
	public static string[] SplitParameterList(string parameterText)
	{
		if (parameterText.Length == 0)
		{
			return null;
		}

		if (StringHelper.StartsWithChar(parameterText, '<') && StringHelper.EndsWithChar(parameterText, '>'))
		{
			return TextSearch.Split(parameterText.Substring(1, parameterText.Length - 2).Trim(), ',', false);
		}
		else if (StringHelper.StartsWithText(parameterText, "(Of ") && StringHelper.EndsWithChar(parameterText, ')'))
		{
			return TextSearch.Split(parameterText.Substring("(Of ".Length, parameterText.Length - 1 - "(Of ".Length).Trim(), ',', false);
		}
		return null;
	}

	/// <summary>
	/// Splits a type into three parts: the id before the first '&lt;' (or before "(Of " when there
	/// is none), the marker text from that point to the end, and the trimmed arguments. Example:
	/// "Dictionary&lt;K, V&gt;" gives "Dictionary", "&lt;K, V&gt;" and ["K", "V"]. Empty brackets
	/// or no marker leave the whole type as id, with an empty marker and null arguments.
	/// </summary>
	public static void SplitGenericType(string type, out string id, out string parameterMark, out string[] parameters)
	{
		id = "";
		parameterMark = "";
		parameters = null;

		int parameterMarkPos = type.IndexOf('<');
		if (parameterMarkPos > -1)
		{
			id = type.Substring(0, parameterMarkPos).TrimEnd();
			parameterMark = type.Substring(parameterMarkPos);
			string parametersText = Brackets.GetContents(type, parameterMarkPos);
			if (parametersText.Length > 0)
			{
				parameters = TextSearch.Split(parametersText, ',', false);
			}
			else
			{
				id = type;
				parameterMark = "";
			}
		}
		else
		{
			parameterMarkPos = StringHelper.IndexOfText(type, "(Of ");
			if (parameterMarkPos > -1)
			{
				id = type.Substring(0, parameterMarkPos).TrimEnd();
				parameterMark = type.Substring(parameterMarkPos);
				string parametersText = Brackets.GetContents(type, parameterMarkPos);
				parametersText = parametersText.Substring("Of ".Length).Trim();
				if (parametersText.Length > 0)
				{
					parameters = TextSearch.Split(parametersText, ',', false);
				}
				else
				{
					id = type;
					parameterMark = "";
				}
			}
			else
			{
				id = type;
				parameterMark = "";
			}
		}

		if (parameters != null)
		{
			for (int p = 0; p < parameters.Length; p++)
			{
				parameters[p] = parameters[p].Trim();
			}
		}
	}

	/// <summary>
	/// Reads the argument list starting exactly at position, checks it against patternParameters
	/// and builds addedParameters from replacementParameters. Returns false for an unclosed list,
	/// when only one side has arguments, on a count mismatch, or on an argument that is not equal,
	/// not a wildcard and not of the same non-None TypeCategory. parameterMarkPos and
	/// parameterMarkEndPos give the opening and closing bracket and are both -1 when there is no
	/// list.
	/// </summary>
	private static bool TryMatchParameters(string code, int position, string[] patternParameters, string[] replacementParameters, out int parameterMarkPos, out int parameterMarkEndPos, out string addedParameters, out bool emptyParameters)
	{
		parameterMarkPos = -1;
		parameterMarkEndPos = -1;
		addedParameters = "";
		emptyParameters = false;

		string[] parameters = null;
		if (position < code.Length && TextSearch.CharAt(code, position) == '<')
		{
			parameterMarkPos = code.IndexOf('<', position);
			parameterMarkEndPos = Brackets.FindClosingAngle(code, parameterMarkPos);
			if (parameterMarkEndPos > -1)
			{
				parameters = TextSearch.Split(Brackets.GetContents(code, parameterMarkPos, parameterMarkEndPos), ',', false);
			}
			else
			{
				return false; // parameters are incomplete
			}
		}
		else if (position < code.Length && TextSearch.MatchesAt(code, position, "(Of ", true, true, true))
		{
			parameterMarkPos = code.IndexOf('(', position);
			parameterMarkEndPos = Brackets.FindClosingRound(code, parameterMarkPos);
			if (parameterMarkEndPos > -1)
			{
				parameters = TextSearch.Split(Brackets.GetContents(code, parameterMarkPos, parameterMarkEndPos).Substring("Of ".Length).Trim(), ',', false);
			}
			else
			{
				return false; // parameters are incomplete
			}
		}

		if (patternParameters == null && parameters != null)
		{
			return false;
		}
		if (patternParameters != null && parameters == null)
		{
			return false;
		}

		if (patternParameters != null && parameters != null)
		{
			// A Java diamond "<>" shows up as a single empty item; it matches any generic pattern
			// and sets emptyParameters so the caller keeps the empty brackets.
			if (App.SourceIsJava && parameters.Length == 1 && parameters[0].Length == 0)
			{
				emptyParameters = true;
				addedParameters = "";
				return true;
			}
			if (patternParameters.Length == parameters.Length)
			{
				for (int i = 0; i < patternParameters.Length; i++)
				{
					string patternParameter = patternParameters[i].Trim();
					string parameter;
					if (App.SourceUsesScopeOperator)
					{
						// Trailing '*', '&' and spaces are stripped so a pointer or reference
						// argument compares as its base type.
						parameter = parameters[i].Trim().TrimEnd('*', '&', ' ');
					}
					else
					{
						parameter = parameters[i].Trim();
					}
					// A wildcard takes the replacement's argument at the same index, or the code's
					// own argument when that one is also "?". Example: pattern "Map<?, ?>",
					// replacement "Dictionary<?, ?>" and code "Map<String, Integer>" give "String,
					// Integer".
					if (patternParameter == "?")
					{
						if (replacementParameters != null && i < replacementParameters.Length)
						{
							// The separator is skipped while nothing has been added yet, so an
							// index with no replacement argument leaves no stray comma.
							if (i > 0 && addedParameters.Length > 0)
							{
								addedParameters += ", ";
							}
							if (replacementParameters[i] == "?")
							{
								addedParameters += parameter;
							}
							else
							{
								addedParameters += replacementParameters[i];
							}
						}
					}
					else if (parameter == patternParameter)
					{
						if (replacementParameters != null && i < replacementParameters.Length)
						{
							if (i > 0 && addedParameters.Length > 0)
							{
								addedParameters += ", ";
							}
							addedParameters += replacementParameters[i];
						}
					}
					else
					{
						TypeCategory parameterCategory = TypeCategories.GetCategory(parameter);
						TypeCategory patternParameterCategory = TypeCategories.GetCategory(patternParameter);
						if (parameterCategory != TypeCategory.None && parameterCategory == patternParameterCategory)
						{
							if (replacementParameters != null && i < replacementParameters.Length)
							{
								if (i > 0 && addedParameters.Length > 0)
								{
									addedParameters += ", ";
								}
								addedParameters += replacementParameters[i];
							}
						}
						else
						{
							return false;
						}
					}
				}
			}
			else
			{
				return false;
			}
		}

		// Replacement arguments beyond the pattern's count are appended, and with a non-generic
		// pattern all of them are. So pattern "X" with replacement "Y<int>" yields "int" for the
		// caller to insert.
		if (replacementParameters != null && (patternParameters == null || replacementParameters.Length > patternParameters.Length))
		{
			if (addedParameters.Length > 0)
			{
				addedParameters += ", ";
			}
			if (patternParameters == null)
			{
				for (int i = 0; i < replacementParameters.Length; i++)
				{
					if (i > 0)
					{
						addedParameters += ", ";
					}
					addedParameters += replacementParameters[i];
				}
			}
			else
			{
				for (int i = patternParameters.Length; i < replacementParameters.Length; i++)
				{
					if (i > patternParameters.Length)
					{
						addedParameters += ", ";
					}
					addedParameters += replacementParameters[i];
				}
			}
		}

		return true;
	}

	public static void AddExternalMemberReplacements(string id, string parameters)
	{
		// Looks up member groups for every pattern whose replacement matches id and parameters and
		// appends them to the current conversion context. When no pattern matches, it looks them
		// up by id itself.
		List<string> typeReplacementMatches = FindPatterns(id, parameters);
		if (typeReplacementMatches.Count > 0)
		{
			foreach (string match in typeReplacementMatches)
			{
				List<MemberGroup> memberGroups = MemberReplacements.GetMemberGroups(match, parameters);
				if (memberGroups != null)
				{
					ConversionContext.Current.ExternalMemberReplacements.AddRange(memberGroups);
				}
			}
		}
		else
		{
			List<MemberGroup> memberGroups = MemberReplacements.GetMemberGroups(id, parameters);
			if (memberGroups != null)
			{
				ConversionContext.Current.ExternalMemberReplacements.AddRange(memberGroups);
			}
		}
	}

	public static void AddExternalMemberReplacementsForBlocks(List<string> codeBlocks)
	{
		// Same steps as AddExternalMemberReplacements for each block, after
		// Inheritance.SplitIdAndParameters separates its id from its parameter text.
		foreach (string codeBlock in codeBlocks)
		{
			string idCodeBlock;
			string aliasCodeBlock;
			Inheritance.SplitIdAndParameters(codeBlock, out idCodeBlock, out aliasCodeBlock);
			List<string> typeReplacementMatches = FindPatterns(idCodeBlock, aliasCodeBlock);
			if (typeReplacementMatches.Count > 0)
			{
				foreach (string match in typeReplacementMatches)
				{
					List<MemberGroup> memberGroups = MemberReplacements.GetMemberGroups(match, aliasCodeBlock);
					if (memberGroups != null)
					{
						ConversionContext.Current.ExternalMemberReplacements.AddRange(memberGroups);
					}
				}
			}
			else
			{
				List<MemberGroup> memberGroups = MemberReplacements.GetMemberGroups(idCodeBlock, aliasCodeBlock);
				if (memberGroups != null)
				{
					ConversionContext.Current.ExternalMemberReplacements.AddRange(memberGroups);
				}
			}
		}
	}

	public static void AddExternalMemberReplacementsForBases(List<string> codeBlocks)
	{
		// Runs the same per-block lookup as AddExternalMemberReplacementsForBlocks.
		foreach (string codeBlock in codeBlocks)
		{
			string idCodeBlock;
			string aliasCodeBlock;
			Inheritance.SplitIdAndParameters(codeBlock, out idCodeBlock, out aliasCodeBlock);
			List<string> typeReplacementMatches = FindPatterns(idCodeBlock, aliasCodeBlock);
			if (typeReplacementMatches.Count > 0)
			{
				foreach (string match in typeReplacementMatches)
				{
					List<MemberGroup> memberGroups = MemberReplacements.GetMemberGroups(match, aliasCodeBlock);
					if (memberGroups != null)
					{
						ConversionContext.Current.ExternalMemberReplacements.AddRange(memberGroups);
					}
				}
			}
			else
			{
				List<MemberGroup> memberGroups = MemberReplacements.GetMemberGroups(idCodeBlock, aliasCodeBlock);
				if (memberGroups != null)
				{
					ConversionContext.Current.ExternalMemberReplacements.AddRange(memberGroups);
				}
			}
		}
	}

	public static void ApplyExternalMemberReplacements(ref string code, ref string memberName, int position)
	{
		// Tries each collected group in the order added and stops at the first whose Convert
		// returns true, so earlier groups take precedence; with no list, code and memberName are
		// left as they are.
		if (ConversionContext.Current.ExternalMemberReplacements != null)
		{
			foreach (MemberGroup memberGroup in ConversionContext.Current.ExternalMemberReplacements)
			{
				if (memberGroup.Convert(ref code, position, ref memberName))
				{
					return;
				}
			}
		}
	}
}
