/*
 * Builds, splits and rewrites generic type-argument text held as plain strings, either in
 * angle-bracket form such as "<A, B>" or, when the App flags tested here are set, in the "(Of A,
 * B)" form. The parsing methods remove the outer delimiters and split the inner text on commas.
 * When there is no comma they build a one-element array themselves instead of calling the
 * splitting helper. InferTypeArguments and TryResolveGenericType build on these parsers to put a
 * concrete type where a generic parameter is used, taking it from call arguments, a type-argument
 * list or a context lookup. The declaration readers return type-parameter lists and constraint or
 * bound maps, and return null when no list is found.
 */
using System;
using System.Collections.Generic;

internal static class GenericTypeHelper
{
	/// <summary>
	/// Joins the arguments with ", " inside "(Of ...)" when App._g39 is set, otherwise inside
	/// "&lt;...&gt;"; for example ["int", "string"] gives "&lt;int, string&gt;" or "(Of int,
	/// string)". A null or empty list gives "", so callers can append the result without checking
	/// it.
	/// </summary>
	public static string BuildTypeArgumentList(List<string> typeArguments)
	{
		if (typeArguments == null || typeArguments.Count == 0)
			return "";
		string result;
		if (App._g39)
			result = "(Of ";
		else
			result = "<";

		for (int index = 0; index < typeArguments.Count; index++)
		{
			if (index > 0)
				result += ", ";
			result += typeArguments[index];
		}
		if (App._g39)
			result += ")";
		else
			result += ">";
		return result;
	}
	public static void ConvertParenthesesToBrackets(ref string text)
	{
		// The search restarts one character past the last '(' found, so each '(' is visited once
		// and a pair already turned into brackets is not found again.
		int openIndex = -1;
		while ((openIndex = Copyright_LorriVik_g3076._g3122(text, '(', openIndex + 1)) > -1)
		{
			// Returning here leaves the ref text partly converted; pairs converted before App._g83
			// was seen stay converted.
			if (App._g83)
				return;

			int closeIndex = Copyright_LorriVik_g181._g189(text, openIndex);
			if (closeIndex > -1)
			{
				// A pair is turned into square brackets only when the helper check of the enclosed
				// text against ", " fails; otherwise it keeps its parentheses.
				if (!Copyright_LorriVik_g3076._g3110(Copyright_LorriVik_g181._g187(text, openIndex, closeIndex), ", "))
				{
					text = Copyright_LorriVik_g3076._g3117(text, openIndex, 1, "[");
					text = Copyright_LorriVik_g3076._g3117(text, closeIndex, 1, "]");
				}
			}
		}
	}
	/// <summary>
	/// endIndex is exclusive: text[endIndex - 1] must be the ')' that closes the call, so endIndex
	/// must be at least 1. The first '(' at or after startIndex opens the argument list, and the
	/// text inside it goes to the overload below. A span that does not end in ')', has no '(', or
	/// has an empty argument list gives "".
	/// </summary>
	public static string InferTypeArguments(string text, int startIndex, int endIndex, List<_g3960> parameters)
	{
		if (text[endIndex - 1] == ')')
		{
			int openIndex = text.IndexOf('(', startIndex);
			if (openIndex > -1)
			{
				string arguments = Copyright_LorriVik_g181._g187(text, openIndex, endIndex - 1);
				if (arguments.Length > 0)
					return InferTypeArguments(arguments, parameters);
			}
		}
		return "";
	}
	/// <summary>
	/// Pairs each parameter with the call argument at the same position and collects one
	/// type-argument string per generic index. A parameter whose _g2317 is set contributes the
	/// argument's whole type, and one whose _g2318 is set contributes only the argument's element
	/// type. Returns "" unless at least one parameter has _g2322 set. The result is always in
	/// angle-bracket form. Example: indices {0: "B", 1: "A"} give "&lt;B, A&gt;"; if only index 1
	/// is found, index 0 is missing and the result is "".
	/// </summary>
	public static string InferTypeArguments(string arguments, List<_g3960> parameters)
	{
		bool hasGenericParameter = false;
		foreach (_g3960 parameter in parameters)
		{
			if (parameter._g2822._g2322)
			{
				hasGenericParameter = true;
				break;
			}
		}
		if (!hasGenericParameter)
			return "";

		Dictionary<int, string> typeArgumentsByIndex = new Dictionary<int, string>();

		string[] argumentList;
		if (arguments.IndexOf(',') == -1)
			argumentList = new string[] { arguments };
		else
		    argumentList = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(arguments, ',', false);

		int maxIndex = -1;
		for (int parameterIndex = 0; parameterIndex < parameters.Count; parameterIndex++)
		{
			// Parameters with neither index set are not generic at this position and are skipped
			// entirely.
			if (parameters[parameterIndex]._g2822._g2317 > -1 || parameters[parameterIndex]._g2822._g2318 > -1)
			{
				string typeName, genericPart, suffix;
				// Parameters beyond the last argument, and arguments the parser rejects, add
				// nothing.
				if (parameterIndex < argumentList.Length && _g3505._g3188(argumentList[parameterIndex].Trim(), out typeName, out genericPart, out suffix, false, false))
				{
					if (App._g54 && suffix.Length > 0)
						suffix = _g3245.Copyright_LorriVik_g3321(suffix);

					string elementType;
					if (genericPart.Length > 0)
					{
						// Only a one- or two-argument generic part yields an element type; see
						// GetElementTypeArgument. With App._g54 it is turned back from "(Of ...)"
						// into angle brackets.
						elementType = GetElementTypeArgument(genericPart);
						if (App._g54)
							elementType = FromOfSyntax(elementType);
					}
					else
				        elementType = "";

					if (parameters[parameterIndex]._g2822._g2317 > -1)
					{
						if (parameters[parameterIndex]._g2822._g2317 > maxIndex)
							maxIndex = parameters[parameterIndex]._g2822._g2317;
						// When several parameters map to the same index, the first one in
						// parameter order wins.
						if (!typeArgumentsByIndex.ContainsKey(parameters[parameterIndex]._g2822._g2317))
						{
							string typeArgument = "";
							if (elementType.Length > 0)
								typeArgument = typeName + "<" + elementType + ">";
							else
								typeArgument = typeName;

							// The argument's suffix is kept only when the App flag tested here is
							// clear and the parameter's _g165 is empty.
							if (!App.Copyright_LorriVik_g36 && parameters[parameterIndex]._g165.Length == 0)
								typeArgument += suffix;

							typeArgumentsByIndex.Add(parameters[parameterIndex]._g2822._g2317, typeArgument);
						}
					}
					else if (parameters[parameterIndex]._g2822._g2318 > -1)
					{
						if (parameters[parameterIndex]._g2822._g2318 > maxIndex)
							maxIndex = parameters[parameterIndex]._g2822._g2318;
						if (!typeArgumentsByIndex.ContainsKey(parameters[parameterIndex]._g2822._g2318))
							typeArgumentsByIndex.Add(parameters[parameterIndex]._g2822._g2318, elementType);
					}
				}
			}
		}
		if (maxIndex > -1)
		{
			bool allFound = true;
			string result = "<";
			// Every index from 0 up to the highest one seen must hold a non-blank entry. One gap
			// rejects the whole inference, because a partial list would shift the positions of the
			// arguments that follow.
			for (int index = 0; index <= maxIndex; index++)
			{
				if (!typeArgumentsByIndex.ContainsKey(index) || typeArgumentsByIndex[index].Trim().Length == 0)
				{
					allFound = false;
					break;
				}
				if (index > 0)
					result += ", ";
				result += typeArgumentsByIndex[index];
			}
			if (allFound)
			{
				result += ">";
				return result;
			}
		}
			
		return "";
	}
	/// <summary>
	/// Rewrites typeName, genericPart and suffix in place when genericInfo marks them as a use of a
	/// type parameter. With _g2322 set, the type comes from typeArguments by position. _g2317 means
	/// it replaces the whole type, and _g2318 means it is placed inside typeName's generic part.
	/// Otherwise, with a non-empty context and _g2323 set, it comes from the context lookup using
	/// _g2319 (whole type) or _g2320 (inside typeName). Returns false, and leaves the refs
	/// unchanged, for null info, empty typeArguments, an index out of range or an empty lookup.
	/// </summary>
	public static bool TryResolveGenericType(string typeArguments, Copyright_LorriVik_g2316 genericInfo, string context, ref string typeName, ref string genericPart, ref string suffix, bool useAlternateLookup = false)
	{
		if (genericInfo == null)
			return false;

		string result = "";
		if (genericInfo._g2322)
		{
			if (typeArguments.Length > 0)
			{
				if (genericInfo._g2317 > -1)
					result = GetTypeArgumentAt(typeArguments, genericInfo._g2317);
				else if (genericInfo._g2318 > -1)
				{
					string typeArgument = GetTypeArgumentAt(typeArguments, genericInfo._g2318);
					string elementType = GetElementTypeArgument(genericPart);
					if (App._g54)
						typeArgument = FromOfSyntax(typeArgument);

					// If the old element type ends in ']', the bracketed tail starting at the
					// index the helper returns is kept and put after the new argument. This lets
					// an array element type keep its brackets around the substituted type.
					if (genericPart.Length > 0 && _g3044._g3047(elementType, ']'))
					{
						int boundsIndex = Copyright_LorriVik_g181._g199(elementType, elementType.Length - 1);
						string bounds = elementType.Substring(boundsIndex);
						result = typeName + "<" + typeArgument + bounds + ">";
					}
					else if (App._g54 && genericPart.Length > 0 && _g3044._g3047(elementType, ')'))
					{
						int parenthesesIndex = Copyright_LorriVik_g181._g199(elementType, elementType.Length - 1);
						string parenthesesBounds = elementType.Substring(parenthesesIndex);
						ConvertParenthesesToBrackets(ref parenthesesBounds);
						result = typeName + "<" + typeArgument + parenthesesBounds + ">";
					}
					else if (App._g40 && _g3044._g3050(elementType.Replace("*", ""), "<T>"))
						result = typeName + genericPart.Replace("*", "").Replace("<T>", "<" + typeArgument + ">");
					else
						result = typeName + "<" + typeArgument + ">";
				}
				// An index past the end of typeArguments leaves result empty, so no suffix is
				// added and the method returns false at the end.
				if (result.Length > 0)
				{
					if (App._g54)
						ConvertParenthesesToBrackets(ref suffix);
					result += suffix;
				}
			}
			else
				return false;
		}
		else if (context.Length > 0 && genericInfo._g2323)
		{
			if (genericInfo._g2319 > -1)
			{
				// The alternate lookup is used only when App._g58 and useAlternateLookup are both
				// true; in every other case the standard lookup is used.
				if (App._g58)
				{
					if (useAlternateLookup)
						result = Copyright_LorriVik_g4136._g4015._g3218(context, genericInfo._g2319);
					else
						result = Copyright_LorriVik_g4136._g4015._g3217(context, genericInfo._g2319);
				}
				else
					result = Copyright_LorriVik_g4136._g4015._g3217(context, genericInfo._g2319);
				// For _g2319 an empty lookup result does not return here: result stays empty and
				// the method returns false at the end.
				if (result.Length > 0)
				{
					if (App._g54)
						ConvertParenthesesToBrackets(ref suffix);
					result += suffix;
				}
			}
			else if (genericInfo._g2320 > -1)
			{
				string resolvedType;
				if (App._g58)
				{
					if (useAlternateLookup)
						resolvedType = Copyright_LorriVik_g4136._g4015._g3218(context, genericInfo._g2320);
					else
						resolvedType = Copyright_LorriVik_g4136._g4015._g3217(context, genericInfo._g2320);
				}
				else
					resolvedType = Copyright_LorriVik_g4136._g4015._g3217(context, genericInfo._g2320);
				// The _g2320 case wraps the looked-up type in typeName's generic part, following
				// the same bracket rules as the typeArguments case above.
				if (resolvedType.Length > 0)
				{
					if (App._g54)
						resolvedType = FromOfSyntax(resolvedType);

					if (genericPart.Length > 0)
					{
						string elementType = GetElementTypeArgument(genericPart);
						if (_g3044._g3047(elementType, ']'))
						{
							int boundsIndex = Copyright_LorriVik_g181._g199(elementType, elementType.Length - 1);
							string bounds = elementType.Substring(boundsIndex);
							result = typeName + "<" + resolvedType + bounds + ">";
						}
						else if (App._g54 && _g3044._g3047(elementType, ')'))
						{
							int parenthesesIndex = Copyright_LorriVik_g181._g199(elementType, elementType.Length - 1);
							string parenthesesBounds = elementType.Substring(parenthesesIndex);
							ConvertParenthesesToBrackets(ref parenthesesBounds);
							result = typeName + "<" + resolvedType + parenthesesBounds + ">";
						}
						else if (App._g40 && _g3044._g3050(elementType.Replace("*", ""), "<T>"))
							result = typeName + genericPart.Replace("*", "").Replace("<T>", "<" + resolvedType + ">");
						else
							result = typeName + "<" + resolvedType + ">";
					}
					else
						result = typeName + "<" + resolvedType + ">";

					if (result.Length > 0)
					{
						if (App._g54)
							ConvertParenthesesToBrackets(ref suffix);
						result += suffix;
					}
				}
				else
					return false;
			}
			else
				return false;
		}
		else
			return false;

		// The composed string is split back into the three ref outputs, so callers receive the
		// resolved type in the same three-part shape they passed in.
		if (result.Length > 0)
		{
			if (App._g54)
			{
				if (result.IndexOf('(') > -1)
					_g3245.Copyright_LorriVik_g3286(result, out typeName, out genericPart, out suffix);
				else
					_g3245.Copyright_LorriVik_g3286(result, out typeName, out genericPart, out suffix);
			}
			else
			    _g3245.Copyright_LorriVik_g3286(result, out typeName, out genericPart, out suffix);

			return true;
		}

		return false;
	}
	/// <summary>
	/// Finds the type-argument group that comes just before a trailing parenthesized group, or,
	/// with App._g35, a trailing "&lt;...&gt;" group. Example: "Foo&lt;int&gt;(x)" gives
	/// "&lt;int&gt;". With App._g54, a trailing group that itself starts with "(Of " is returned
	/// whole. The opening parenthesis must not be at position 0; text with no such group gives "".
	/// </summary>
	public static string GetTrailingTypeArguments(string text)
	{
		if (_g3044._g3047(text, ')'))
		{
			int openIndex = Copyright_LorriVik_g181._g194(text, text.Length - 1);
			if (openIndex > 0)
			{
				if (App._g54 && Copyright_LorriVik_g3076._g3100(text, openIndex, "(Of ", false, false, true))
					return text.Substring(openIndex);
				else if (Copyright_LorriVik_g3076._g3140(text, openIndex - 1) == '>')
				{
					int closeIndex = text.LastIndexOf('>', openIndex - 1);
					int startIndex = Copyright_LorriVik_g181._g212(text, closeIndex);
					if (startIndex > -1)
						return text.Substring(startIndex, 1 + closeIndex - startIndex);
				}
				else if (App._g54 && Copyright_LorriVik_g3076._g3140(text, openIndex - 1) == ')')
				{
					int closeIndex = text.LastIndexOf(')', openIndex - 1);
					int startIndex = Copyright_LorriVik_g181._g194(text, closeIndex);
					if (startIndex > -1 && Copyright_LorriVik_g3076._g3100(text, startIndex, "(Of ", false, false, true))
						return text.Substring(startIndex, 1 + closeIndex - startIndex);
				}
			}
		}
		else if (App._g35 && _g3044._g3047(text, '>'))
		{
			int closeIndex = text.Length - 1;
			int startIndex = Copyright_LorriVik_g181._g212(text, closeIndex);
			if (startIndex > -1)
				return text.Substring(startIndex, 1 + closeIndex - startIndex);
		}
		return "";
	}
	/// <summary>
	/// Returns the argument at a zero-based index, trimmed; for example "&lt;int, string&gt;" with
	/// index 1 gives "string". An empty list, a negative index or an index past the end gives "".
	/// With App._g55, trailing '*' and spaces are also removed, so "char *" becomes "char".
	/// </summary>
	public static string GetTypeArgumentAt(string typeArguments, int index)
	{
		if (typeArguments.Length == 0)
			return "";
		if (index < 0)
			return "";

		string innerText = GetTypeArgumentText(typeArguments);
		if (innerText.Length == 0)
			return "";

		string[] parts;
		if (innerText.IndexOf(',') == -1)
			parts = new string[] { innerText };
		else
			parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(innerText, ',', false);

		if (index < parts.Length)
		{
			if (App._g55)
				return parts[index].Trim().TrimEnd('*', ' ');
			else
				return parts[index].Trim();
		}
		return "";
	}
	/// <summary>
	/// With empty typeArguments, finds name in typeParameters and sets nameIndex. Otherwise name is
	/// ignored: argumentIndex is set to the position in typeParameters of the first parameter that
	/// equals any of the given arguments. The outer loop runs over parameters, so the earliest
	/// matching parameter wins. A null list or no match returns false with both outputs left at -1.
	/// </summary>
	public static bool FindTypeParameter(List<string> typeParameters, string name, string typeArguments, out int nameIndex, out int argumentIndex)
	{
		nameIndex = -1;
		argumentIndex = -1;
		if (typeParameters != null)
		{
			for (int index = 0; index < typeParameters.Count; index++)
			{
				if (typeArguments.Length == 0 && name == typeParameters[index])
				{
					nameIndex = index;
					return true;
				}
				if (typeArguments.Length > 0)
				{
					foreach (string typeArgument in GetTypeArguments(typeArguments))
					{
						if (typeArgument == typeParameters[index])
						{
							argumentIndex = index;
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	public static List<string> GetTypeArguments(string typeArguments)
	{
		List<string> result = new List<string>();

		// Text in neither form gives an inner text of "", so the result is a one-element list
		// holding "" rather than an empty list.
		string innerText = GetTypeArgumentText(typeArguments);
		string[] parts;
		if (innerText.IndexOf(',') == -1)
			parts = new string[] { innerText };
		else
			parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(innerText, ',', false);
		foreach (string part in parts)
		{
			string typeArgument = part.Trim();
			if (App._g54 && _g3044._g3048(typeArgument, "Of "))
				typeArgument = typeArgument.Substring("Of ".Length);

			result.Add(typeArgument);
		}
		return result;
	}
	/// <summary>
	/// Counts arguments by removing the first character and the last character of the trimmed
	/// length, then splitting what is left; for example "&lt;A, B&gt;" becomes "A, B", which counts
	/// 2. In the "(Of" form the leftover "Of " does not change the count. Null, empty or
	/// unrecognized text counts 0.
	/// </summary>
	public static int CountTypeArguments(string typeArguments)
	{
		if (typeArguments != null && typeArguments.Length > 0)
		{
			string innerText;
			if (App._g54)
			{
				if (_g3044.Copyright_LorriVik_g3046(typeArguments, '<') || _g3044._g3048(typeArguments, "(Of "))
				{
					innerText = typeArguments.Substring(1, typeArguments.Trim().Length - 2).Trim();
					if (innerText.IndexOf(',') == -1)
						return 1;
					else
						return Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(innerText, ',', false).Length;
				}
			}
			else
			{
				if (_g3044.Copyright_LorriVik_g3046(typeArguments, '<'))
				{
					innerText = typeArguments.Substring(1, typeArguments.Trim().Length - 2).Trim();
					if (innerText.IndexOf(',') == -1)
						return 1;
					else
						return Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(innerText, ',', false).Length;
				}
			}
		}
		return 0;
	}
	/// <summary>
	/// Cuts everything from the first '&lt;' onward, including any text after the closing '&gt;';
	/// for example "List&lt;int&gt; x" becomes "List".
	/// </summary>
	public static void RemoveTypeArguments(ref string text)
	{
		int openIndex = text.IndexOf('<');
		if (openIndex > -1)
			text = text.Substring(0, openIndex).TrimEnd();
	}
	/// <summary>
	/// Removes every matched "&lt;...&gt;" group. A space is inserted after a group unless the next
	/// character is a space or a member access, so "Foo&lt;int&gt;bar" becomes "Foo bar" and not
	/// "Foobar". Scanning ends at the first "&lt;=&gt;" when that App flag is set. An unmatched
	/// '&lt;' is left in place and the scan moves past it.
	/// </summary>
	public static void RemoveAllTypeArguments(ref string text)
	{
		int openIndex = -1;
		while (openIndex < text.Length - 1 && (openIndex = Copyright_LorriVik_g3076._g3122(text, '<', openIndex + 1)) > -1)
		{
			if (App._g83)
				return;

			int closeIndex = Copyright_LorriVik_g181.Copyright_LorriVik_g211(text, openIndex);
			if (closeIndex > -1)
			{
				if (App.Copyright_LorriVik_g36 && Copyright_LorriVik_g3076._g3100(text, openIndex, "<=>", false, true, true))
					return;

				bool isFollowedByMemberAccess = false;
				if (closeIndex + 1 < text.Length)
				{
					if (App._g55)
						isFollowedByMemberAccess = (text[closeIndex + 1] == '.') || (Copyright_LorriVik_g3076._g3100(text, closeIndex + 1, "::", false, true, true));
					else
						isFollowedByMemberAccess = (text[closeIndex + 1] == '.');

					if ((text[closeIndex + 1] != ' ') && (!isFollowedByMemberAccess))
						text = text.Insert(closeIndex + 1, " ");
				}

				// After the removal the group's old start holds the next character. Because the
				// next search begins one past it, that character is never read as a new '<'.
				text = text.Remove(openIndex, 1 + closeIndex - openIndex);
				Copyright_LorriVik_g3076._g3125(ref text);
			}
		}
	}
	/// <summary>
	/// Same removal as RemoveAllTypeArguments, but for "(Of ...)" groups and only with App._g54.
	/// "::" counts as member access when App._g33 or App._g25 is set.
	/// </summary>
	public static void RemoveAllOfClauses(ref string text)
	{
		if (App._g54 && text.IndexOf('(') > -1)
		{
			int openIndex = -1;
			while (openIndex < text.Length - 1 && (openIndex = Copyright_LorriVik_g3076._g3122(text, "(Of ", openIndex + 1, false, true)) > -1)
			{
				if (App._g83)
					return;

				int closeIndex = Copyright_LorriVik_g181._g189(text, openIndex);
				if (closeIndex > -1)
				{
					bool isFollowedByMemberAccess = false;
					if (closeIndex + 1 < text.Length)
					{
						if (App._g33 || App._g25)
							isFollowedByMemberAccess = (text[closeIndex + 1] == '.') || (Copyright_LorriVik_g3076._g3100(text, closeIndex + 1, "::", false, true, true));
						else
							isFollowedByMemberAccess = (text[closeIndex + 1] == '.');

						if ((text[closeIndex + 1] != ' ') && (!isFollowedByMemberAccess))
							text = text.Insert(closeIndex + 1, " ");
					}
						
					text = text.Remove(openIndex, 1 + closeIndex - openIndex);
					Copyright_LorriVik_g3076._g3125(ref text);
				}
			}
		}
	}
	/// <summary>
	/// Plain character replacement; for example "List&lt;int[]&gt;" becomes "List(Of int())". When
	/// neither App flag is set, it returns "" and not the input.
	/// </summary>
	public static string ToOfSyntax(string text)
	{
		if (App._g35 || App._g39)
		{
			if (text.Length > 0)
				return text.Replace("<", "(Of ").Replace('>', ')').Replace('[', '(').Replace(']', ')');
			else
				return text;
		}
		else
			return "";
	}
	/// <summary>
	/// Turns each "(Of " and its matching ')' into "&lt;" and "&gt;", then turns the remaining
	/// parentheses into brackets. Example: "List(Of Integer())" becomes "List&lt;Integer[]&gt;". An
	/// unmatched "(Of " returns the input unchanged. Returns "" when App._g83 is seen or neither
	/// App flag is set.
	/// </summary>
	public static string FromOfSyntax(string text)
	{
		if (App._g35 || App._g39)
		{
			if (text.Length > 0)
			{
				string result = text;
				int openIndex = -1;
				while ((openIndex = Copyright_LorriVik_g3076._g3122(result, "(Of ", openIndex + 1, false, true)) > -1)
				{
					if (App._g83)
						return "";

					int closeIndex = Copyright_LorriVik_g181._g189(result, openIndex);
					if (closeIndex > -1)
					{
						// The ')' is replaced before the four-character "(Of " is shortened to
						// "<". Doing it in the other order would move the text and leave
						// closeIndex pointing at the wrong character.
						result = Copyright_LorriVik_g3076._g3117(result, closeIndex, 1, ">");
						result = Copyright_LorriVik_g3076._g3117(result, openIndex, "(Of ".Length, "<");
					}
					else
						return text;
				}
				ConvertParenthesesToBrackets(ref result);
				return result;
			}
			else
				return text;
		}
		return "";
	}
	/// <summary>
	/// For one type argument, returns it; for two, returns the second, as in "&lt;string, int&gt;",
	/// which gives "int". Three or more arguments, a missing closing delimiter, or text in neither
	/// form give "". With App._g55, trailing '*' is removed; in the "(Of" form a leading "Of " is
	/// removed when there is a single argument.
	/// </summary>
	public static string GetElementTypeArgument(string typeArguments)
	{ 
		if (typeArguments.Length > 0 && typeArguments[0] == '<')
		{
			if (typeArguments[typeArguments.Length - 1] != '>')
				return "";
			
			string innerText = Copyright_LorriVik_g181._g187(typeArguments, 0, typeArguments.Length - 1);
			if (innerText.Length > 0)
			{
				string[] parts;
				if (innerText.IndexOf(',') == -1)
					parts = new string[] { innerText };
				else
					parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(innerText, ',', false);
				if (App._g55)
				{
					if (parts.Length == 1)
						return innerText.TrimEnd('*', ' ');
					else if (parts.Length == 2)
						return parts[1].Trim().TrimEnd('*', ' ');
				}
				else
				{
					if (parts.Length == 1)
						return innerText;
					else if (parts.Length == 2)
						return parts[1].Trim().TrimEnd();
				}
			}
		}
		else if (App._g54 && _g3044._g3048(typeArguments, "(Of "))
		{
			if (typeArguments[typeArguments.Length - 1] != ')')
				return "";
			
			string innerText = Copyright_LorriVik_g181._g187(typeArguments, 0, typeArguments.Length - 1);
			if (innerText.Length > 0)
			{
				string[] parts;
				if (innerText.IndexOf(',') == -1)
					parts = new string[] { innerText };
				else
					parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(innerText, ',', false);
				if (parts.Length == 1)
				{
					if (Copyright_LorriVik_g3076._g3100(innerText, 0, "Of ", true, false, true))
						return innerText.Substring("Of ".Length);
					else
						return innerText;
				}
				else if (parts.Length == 2)
				    return parts[1].Trim();
			}
		}
		return "";
	}
	/// <summary>
	/// Returns the text between the delimiters: "&lt;A, B&gt;" gives "A, B", and with App._g54 "(Of
	/// A, B)" also gives "A, B". A missing closing delimiter, empty text or any other form gives
	/// "".
	/// </summary>
	public static string GetTypeArgumentText(string typeArguments)
	{
		if (typeArguments.Length > 0 && typeArguments[0] == '<')
		{
			if (typeArguments[typeArguments.Length - 1] != '>')
				return "";
			
		    return Copyright_LorriVik_g181._g187(typeArguments, 0, typeArguments.Length - 1);
		}
		else if (App._g54 && _g3044._g3048(typeArguments, "(Of "))
		{
			if (typeArguments[typeArguments.Length - 1] != ')')
				return "";
			
			return Copyright_LorriVik_g181._g187(typeArguments, 0, typeArguments.Length - 1).Substring("Of ".Length);
		}
		return "";
	}
	/// <summary>
	/// Returns the first "(Of" group together with its delimiters. It requires App._g35 and a '('
	/// after position 0; otherwise it returns "".
	/// </summary>
	public static string GetOfClause(string text)
	{
		if (App._g35 && text.IndexOf('(') > 0)
		{
			int openIndex = Copyright_LorriVik_g3076._g3122(text, "(Of", 0, false, true);
			if (openIndex > -1)
			{
				int closeIndex = Copyright_LorriVik_g181._g189(text, openIndex);
				if (closeIndex > -1)
					return text.Substring(openIndex, 1 + closeIndex - openIndex);
			}
		}
		return "";
	}
	/// <summary>
	/// Returns null for empty or unrecognized text. A leading "Of " is removed only from the first
	/// part, since only the first argument follows the keyword.
	/// </summary>
	public static List<string> SplitTypeArguments(string typeArguments)
	{
		if (typeArguments.Length == 0)
			return null;

		bool isAngleBracket = typeArguments[0] == '<';
		bool isOfClause = (!isAngleBracket) && _g3044._g3048(typeArguments, "(Of ");
		if (!isAngleBracket && !isOfClause)
			return null;

		List<string> result = new List<string>();

		string[] parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(Copyright_LorriVik_g181._g187(typeArguments, 0), ',', false);
		for (int index = 0; index < parts.Length; index++)
		{
			string typeArgument;
			if (isOfClause && index == 0)
			{
				if (Copyright_LorriVik_g3076._g3100(parts[index], 0, "Of ", true, true, true))
					typeArgument = parts[index].Trim().Substring("Of ".Length);
				else
					typeArgument = parts[index].Trim();
			}
			else
				typeArgument = parts[index].Trim();

			result.Add(typeArgument);
		}
		return result;
	}
	/// <summary>
	/// Returns null when there is no '&lt;', when the first '&lt;' comes after the first ':', or
	/// when the '&lt;' has no match. The ':' rule means that in "class A : B&lt;T&gt;" the list
	/// belongs to the base type and is ignored. Variance markers are removed, so "interface
	/// I&lt;out T, in U&gt;" gives ["T", "U"].
	/// </summary>
	public static List<string> GetTypeParameters(string declaration)
	{
		int openIndex = Copyright_LorriVik_g3076._g3122(declaration, '<', 0);
		if (openIndex == -1)
			return null;

		int colonIndex = declaration.IndexOf(':');
		if (colonIndex > -1 && openIndex > colonIndex)
			return null;

		int closeIndex = Copyright_LorriVik_g181.Copyright_LorriVik_g211(declaration, openIndex);
		if (closeIndex == -1)
			return null;

		List<string> result = new List<string>();

		foreach (string part in Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(Copyright_LorriVik_g181.Copyright_LorriVik_g186(declaration, openIndex, closeIndex), ',', false))
		{
			string typeParameter = part.Trim();
			if (_g3044._g3048(typeParameter, "out "))
				typeParameter = typeParameter.Substring("out ".Length);
			else if (_g3044._g3048(typeParameter, "in "))
				typeParameter = typeParameter.Substring("in ".Length);
			result.Add(typeParameter);
		}
		return result;
	}
	public static void GetNoTypeParametersAndConstraints(string declaration, out List<string> typeParameters, out Dictionary<string, List<string>> constraints)
	{
		// Always reports that there are no type parameters and no constraints.
		typeParameters = null;
		constraints = null;
	}
	/// <summary>
	/// Walks the '&lt;' groups in order and takes the first one whose closing '&gt;' ends the
	/// declaration or is followed by '(', because that group belongs to the method and not to its
	/// return type. Example: "List&lt;int&gt; Foo&lt;T&gt;(T x)" gives ["T"]. An unmatched '&lt;'
	/// returns null at once.
	/// </summary>
	public static List<string> GetMethodTypeParameters(string declaration)
	{
		int openIndex = -1;
		while ((openIndex = Copyright_LorriVik_g3076._g3122(declaration, '<', openIndex + 1)) > -1)
		{
			if (App._g83)
				return null;

			int closeIndex = Copyright_LorriVik_g181.Copyright_LorriVik_g211(declaration, openIndex);
			if (closeIndex == -1)
				return null;
			
			if ((closeIndex + 1 >= declaration.Length) || (Copyright_LorriVik_g3076._g3138(declaration, closeIndex + 1) == '('))
			{
				List<string> result = new List<string>();

				foreach (string part in Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(Copyright_LorriVik_g181.Copyright_LorriVik_g186(declaration, openIndex, closeIndex), ',', false))
				{
					string typeParameter = part.Trim();
					if (_g3044._g3048(typeParameter, "out "))
						typeParameter = typeParameter.Substring("out ".Length);
					else if (_g3044._g3048(typeParameter, "in "))
						typeParameter = typeParameter.Substring("in ".Length);
					result.Add(typeParameter);
				}
				
				return result;
			}
		}
		return null;
	}
	/// <summary>
	/// Works only with App._g35. The "(Of" must come at the first '(' of the declaration, so a
	/// later parameter list is never read as type parameters. Each part loses "Of ", anything from
	/// "As" onward, and "Out "/"In ". For example "Class C(Of Out T As IFoo, U)" gives ["T", "U"].
	/// </summary>
	public static List<string> GetOfTypeParameters(string declaration)
	{
		if (App._g35)
		{
			if (declaration.IndexOf('(') == -1)
				return null;
			int openIndex = Copyright_LorriVik_g3076._g3122(declaration, "(Of ", 0, false, true);
			if (openIndex == -1)
				return null;
			if (openIndex > declaration.IndexOf('('))
				return null;
			int closeIndex = Copyright_LorriVik_g181._g189(declaration, openIndex);
			if (closeIndex == -1)
				return null;

			List<string> result = new List<string>();

			string innerText = Copyright_LorriVik_g181.Copyright_LorriVik_g186(declaration, openIndex, closeIndex);
			innerText = Copyright_LorriVik_g3076._g3118(innerText, "Of ", "", false, false, true);
			string[] parts;
			if (innerText.IndexOf(',') == -1)
				parts = new string[] { innerText };
			else
				parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(innerText, ',', false);
			for (int index = 0; index < parts.Length; index++)
			{
				string typeParameter = parts[index].Trim();
				int asIndex = Copyright_LorriVik_g3076._g3123(typeParameter, "As", 0, true);
				if (asIndex > -1)
					typeParameter = typeParameter.Substring(0, asIndex).TrimEnd();
				if (Copyright_LorriVik_g3076._g3100(typeParameter, 0, "Out ", false, false, true))
					typeParameter = Copyright_LorriVik_g3076._g3119(typeParameter, "Out ", "", false, true);
				else if (Copyright_LorriVik_g3076._g3100(typeParameter, 0, "In ", false, false, true))
					typeParameter = Copyright_LorriVik_g3076._g3119(typeParameter, "In ", "", false, true);

				result.Add(typeParameter);
			}
			
			return result;
		}
		return null;
	}
	public static void GetOfTypeParametersAndConstraints(string declaration, out List<string> typeParameters, out Dictionary<string, List<string>> constraints)
	{
		if (App._g35)
		{
			typeParameters = GetOfTypeParameters(declaration);
			if (typeParameters == null)
			{
	            constraints = null;
	            return;
			}

			// The map is empty, not null, when type parameters exist but have no constraints. Only
			// parameters with at least one kept constraint get a key.
			constraints = new Dictionary<string, List<string>>();
			foreach (string typeParameter in typeParameters)
			{
				int asIndex = Copyright_LorriVik_g3076._g3123(declaration, typeParameter + " As", 0, true);
				if (asIndex > -1)
				{
					string constraintText = "";

					// Points just past "As": for asIndex 10 and parameter "T", 10 + 1 + 1 + 2 =
					// 14, where "T As" spans 10 through 13.
					int constraintStart = asIndex + typeParameter.Length + 1 + "As".Length;
					if (Copyright_LorriVik_g3076._g3138(declaration, constraintStart) == '{')
					{
						int braceIndex = declaration.IndexOf('{', constraintStart);
						constraintText = Copyright_LorriVik_g181._g187(declaration, braceIndex);
					}
					else
					    constraintText = _g3245._g3310(declaration, constraintStart, _g3243.None).Trim();

					if (constraintText.Length > 0)
					{
						string[] parts;
						if (constraintText.IndexOf(',') == -1)
							parts = new string[] { constraintText };
						else
							parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(constraintText, ',', false);
						for (int index = 0; index < parts.Length; index++)
						{
							string constraint = parts[index].Trim();
							// The keyword constraints Class, New/new and Structure are left out,
							// so only named type constraints are recorded.
							if ((constraint != "Class") && (constraint != "new") && (constraint != "New") && (constraint != "Structure"))
							{
								if (!constraints.ContainsKey(typeParameter))
									constraints.Add(typeParameter, new List<string>());
								constraints[typeParameter].Add(constraint);
							}
						}
					}
				}
			}
		}
		else
		{
		    typeParameters = null;
		    constraints = null;
		}
	}
	/// <summary>
	/// Both outputs stay null when there is no '&lt;', when "extends" or "implements" comes before
	/// it (the list then belongs to a supertype), or when the '&lt;' has no match. bounds stays
	/// null unless some parameter has an "extends" clause. Example: "&lt;T extends
	/// Comparable&lt;T&gt;&gt;" maps T to ["Comparable&lt;T&gt;"].
	/// </summary>
	public static void GetJavaTypeParametersAndBounds(string declaration, out List<string> typeParameters, out Dictionary<string, List<string>> bounds)
	{
		typeParameters = null;
		bounds = null;

		int openIndex = Copyright_LorriVik_g3076._g3122(declaration, '<', 0);
		if (openIndex == -1)
			return;

		int extendsIndex = Copyright_LorriVik_g3076._g3123(declaration, "extends", 0, true);
		if (extendsIndex > -1 && extendsIndex < openIndex)
			return;

		int implementsIndex = Copyright_LorriVik_g3076._g3123(declaration, "implements", 0, true);
		if (implementsIndex > -1 && implementsIndex < openIndex)
			return;

		int closeIndex = Copyright_LorriVik_g181.Copyright_LorriVik_g211(declaration, openIndex);
		if (closeIndex == -1)
			return;

		string innerText = Copyright_LorriVik_g181._g187(declaration, openIndex, closeIndex);
		
		typeParameters = new List<string>();

		foreach (string part in Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(innerText, ',', false))
		{
			string typeParameterText = part.Trim();
			string typeParameter = Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(typeParameterText, 0);
			int boundIndex = Copyright_LorriVik_g3076._g3123(typeParameterText, "extends", 0, true);
			if (boundIndex > -1)
			{
				string boundText = typeParameterText.Substring(boundIndex + "extends".Length).TrimStart();

				if (bounds == null)
					bounds = new Dictionary<string, List<string>>();

				foreach (string boundPart in Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(boundText, ',', false))
				{
					string bound = boundPart.Trim();
					if (!bounds.ContainsKey(typeParameter))
						bounds.Add(typeParameter, new List<string>());
					bounds[typeParameter].Add(bound);
				}
			}
			typeParameters.Add(typeParameter);
		}
	}
	/// <summary>
	/// Only with App._g38: for each parameter, reads the text after the ':' that follows "where T"
	/// up to the next "where", or to the end. The keywords class, new() and struct are left out,
	/// and so is New() when App._g22 is set. Entries are added to the caller's map.
	/// </summary>
	private static void AddWhereConstraints(string declaration, List<string> typeParameters, Dictionary<string, List<string>> constraints)
	{
		if (App._g38)
		{
			foreach (string typeParameter in typeParameters)
			{
				int whereIndex = Copyright_LorriVik_g3076._g3123(declaration, "where " + typeParameter, 0, true);
				if (whereIndex > -1)
				{
					int colonIndex = declaration.IndexOf(':', whereIndex);
					if (colonIndex > -1)
					{
						string constraintText;
						int nextWhereIndex = Copyright_LorriVik_g3076._g3123(declaration, "where", colonIndex, true);
						if (nextWhereIndex > -1)
						{
							constraintText = declaration.Substring(colonIndex + 1, nextWhereIndex - colonIndex - 1).Trim();
						}
						else
							constraintText = declaration.Substring(colonIndex + 1).Trim();

						if (constraintText.Length > 0)
						{
							foreach (string part in Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(constraintText, ',', false))
							{
								string constraint = part.Trim();
								if ((constraint != "class") && (constraint != "new()") 
									&& ((!App._g22) || (constraint != "New()")) && (constraint != "struct"))
								{
									if (!constraints.ContainsKey(typeParameter))
										constraints.Add(typeParameter, new List<string>());
									constraints[typeParameter].Add(constraint);
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns constraints as null only when no type-parameter list is found; otherwise it is a
	/// map, which may be empty.
	/// </summary>
	public static void GetTypeParametersAndConstraints(string declaration, out List<string> typeParameters, out Dictionary<string, List<string>> constraints)
	{
		typeParameters = GetTypeParameters(declaration);
		if (typeParameters == null)
		{
			constraints = null;
			return;
		}
		constraints = new Dictionary<string, List<string>>();
		AddWhereConstraints(declaration, typeParameters, constraints);
	}
	public static void GetMethodTypeParametersAndConstraints(string declaration, out List<string> typeParameters, out Dictionary<string, List<string>> constraints)
	{
		// Reads the method's own type-parameter list, then its where clauses, in the same way as
		// the type-level version above.
		typeParameters = GetMethodTypeParameters(declaration);
		if (typeParameters == null)
		{
			constraints = null;
			return;
		}
		constraints = new Dictionary<string, List<string>>();
		AddWhereConstraints(declaration, typeParameters, constraints);
	}
}
