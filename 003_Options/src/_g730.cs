using _g2238;
using Copyright_LorriVik_g2253;
using Copyright_LorriVik_g2288;
using Copyright_LorriVik_g2314;
using _g226;
using _g230;
using _g2549;
using _g2559;
using _g2575;
using Copyright_LorriVik_g2586;
using _g2609;
using _g2636;
using _g2667;
using Copyright_LorriVik_g2673;
using _g2679;
using _g2687;
using _g2703;
using _g2749;
using _g2763;
using _g2774;
using Copyright_LorriVik_g2816;
using _g2846;
using _g2857;
using _g289;
using _g2978;
using Copyright_LorriVik_g2996;
using Copyright_LorriVik_g3020;
using _g3044;
using Copyright_LorriVik_g3076;
using Copyright_LorriVik_g3155;
using _g3312;
using Copyright_LorriVik_g3348;
using Copyright_LorriVik_g3434;
using _g3505;
using _g3555;
using _g3799;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static _g273.App;

static partial class _g730
{
	public static readonly string _g732;
	private static readonly List<string> _g733 = new List<string>();
	/// <summary>
	/// Maps each C narrow and wide character routine (isalpha, iswalpha, tolower, ...) to the call
	/// text for the target. Wide and narrow forms share one value, so both C spellings convert the
	/// same way.
	/// </summary>
	private static readonly Dictionary<string, string> _g734 = new Dictionary<string, string>();
	/// <summary>
	/// Names of C memory, heap and raw memory-access routines, kept as a fixed list.
	/// </summary>
	private static readonly List<string> _g758 = new List<string>
	{
		"alloca", "brk", "calloc", "farcalloc", "farmalloc", "halloc", "heapcheck", "heapcheckfree", "heapchecknode", "heapfillfree",
		"heapwalk", "malloc", "memccpy", "memchr", "memcmp", "memcpy", "memcpy_s", "memicmp", "memmove", "memset",
		"peek", "peekb", "poke", "pokeb", "realloc", "swab", "wmemchr", "wmemcmp", "wmemcpy", "wmemmove", "wmemset"
	};
	/// <summary>
	/// The two allocation routines from the list above that return freshly allocated memory.
	/// </summary>
	private static readonly List<string> _g759 = new List<string> { "malloc", "calloc" };

	/// <summary>
	/// Runs once before first use of the class, so _g732, _g733 and _g734 are ready before any
	/// rewrite method reads them.
	/// </summary>
	static _g730()
	{
		if (Copyright_LorriVik_g26)
		{
			_g732 = "functor_method";
		}
		else
		{
			_g732 = "functorMethod";
		}
		Copyright_LorriVik_g3021._g3032(_g733);
		string stringType = _g3505.Copyright_LorriVik_g3581(_g230.String);
		_g733.Add(stringType);
		// The branches are exclusive in order: the _g24 (Java exception names) set wins over the
		// _g49 (System.* names) set, which wins over _g45.
		if (_g24)
		{
			_g733.Add("RuntimeException");
			_g733.Add("IllegalArgumentException");
			_g733.Add("ArrayIndexOutOfBoundsException");
		}
		else if (_g49)
		{
			_g733.Add("System.Exception");
			_g733.Add("System.ArgumentException");
			_g733.Add("System.OverflowException");
			_g733.Add("System.IndexOutOfRangeException");
			_g733.Add("System.Numerics.Complex");
			_g733.Add("System.Tuple");
			_g733.Add("System.CharEnumerator");
		}
		else if (_g45)
		{
			_g733.Add("FooCharEnumerator");
		}
		if (Copyright_LorriVik_g26)
		{
			_g734.Add("isalnum", "isalnum");
			_g734.Add("iswalnum", "isalnum");
			_g734.Add("isalpha", "isalpha");
			_g734.Add("iswalpha", "isalpha");
			_g734.Add("isdigit", "isdigit");
			_g734.Add("iswdigit", "isdigit");
			_g734.Add("islower", "islower");
			_g734.Add("iswlower", "islower");
			_g734.Add("isspace", "isspace");
			_g734.Add("iswspace", "isspace");
			_g734.Add("isupper", "isupper");
			_g734.Add("iswupper", "isupper");
			// Lower-casing maps to casefold and upper-casing to upper; these are string methods,
			// not character predicates like the entries above.
			_g734.Add("tolower", "casefold");
			_g734.Add("towlower", "casefold");
			_g734.Add("toupper", "upper");
			_g734.Add("towupper", "upper");
			// Leaves early so the Java and .NET mappings below are never added on top of these
			// keys.
			return;
		}
		// Java mapping: ispunct/iswpunct have no entry here, unlike the .NET set, so those
		// routines are not found in the map for this target.
		if (_g24)
		{
			_g734.Add("isalnum", "Character.isLetterOrDigit");
			_g734.Add("iswalnum", "Character.isLetterOrDigit");
			_g734.Add("isalpha", "Character.isLetter");
			_g734.Add("iswalpha", "Character.isLetter");
			_g734.Add("iscntrl", "Character.isISOControl");
			_g734.Add("iswcntrl", "Character.isISOControl");
			_g734.Add("isdigit", "Character.isDigit");
			_g734.Add("iswdigit", "Character.isDigit");
			_g734.Add("islower", "Character.isLowerCase");
			_g734.Add("iswlower", "Character.isLowerCase");
			_g734.Add("isspace", "Character.isWhitespace");
			_g734.Add("iswspace", "Character.isWhitespace");
			_g734.Add("isupper", "Character.isUpperCase");
			_g734.Add("iswupper", "Character.isUpperCase");
			_g734.Add("tolower", "Character.toLowerCase");
			_g734.Add("towlower", "Character.toLowerCase");
			_g734.Add("toupper", "Character.toUpperCase");
			_g734.Add("towupper", "Character.toUpperCase");
			return;
		}
		// The .NET set builds each value from the target's char type name, e.g.
		// "<charType>.IsLetterOrDigit", and is the only set with an iscntrl/ispunct-style pair for
		// punctuation.
		if (_g49)
		{
			string charType = _g3505.Copyright_LorriVik_g3581(_g230.Char);
			_g734.Add("isalnum", charType + ".IsLetterOrDigit");
			_g734.Add("iswalnum", charType + ".IsLetterOrDigit");
			_g734.Add("isalpha", charType + ".IsLetter");
			_g734.Add("iswalpha", charType + ".IsLetter");
			_g734.Add("iscntrl", charType + ".IsControl");
			_g734.Add("iswcntrl", charType + ".IsControl");
			_g734.Add("isdigit", charType + ".IsDigit");
			_g734.Add("iswdigit", charType + ".IsDigit");
			_g734.Add("islower", charType + ".IsLower");
			_g734.Add("iswlower", charType + ".IsLower");
			_g734.Add("ispunct", charType + ".IsPunctuation");
			_g734.Add("iswpunct", charType + ".IsPunctuation");
			_g734.Add("isspace", charType + ".IsWhiteSpace");
			_g734.Add("iswspace", charType + ".IsWhiteSpace");
			_g734.Add("isupper", charType + ".IsUpper");
			_g734.Add("iswupper", charType + ".IsUpper");
			_g734.Add("tolower", charType + ".ToLower");
			_g734.Add("towlower", charType + ".ToLower");
			_g734.Add("toupper", charType + ".ToUpper");
			_g734.Add("towupper", charType + ".ToUpper");
		}
	}

	/// <summary>
	/// Rewrites the comma-separated element list of a nested vector (for example "{1, 2}, {3}" for
	/// a vector of vectors) so each inner brace group becomes a target-language constructor or
	/// literal. Returns false and leaves initializer untouched when the element type holds no
	/// vector or when _g83 is set at a nested level; the ref is written only at the very end.
	/// </summary>
	private static bool _g735(string typeArguments, ref string initializer)
	{
		// Element type taken from the outer type arguments; for a vector of vectors this is itself
		// a vector type.
		string elementType = _g2288._g2303(typeArguments);

		// Nesting depth of the vector type inside the element type; zero means the elements are
		// not vectors and nothing is rewritten.
		int vectorDepth = Copyright_LorriVik_g3076._g3135(elementType, Copyright_LorriVik_g3021._g3037(_g3020.STLVector));
		if (vectorDepth > 0 && _g3044._g3045(initializer).Contains(Copyright_LorriVik_g3076.Copyright_LorriVik_g3146(vectorDepth, "{")))
		{
			string result = "";
			// Split on commas; each piece is one element of the outer vector, possibly still
			// wrapped in its own braces.
			string[] items = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(initializer, ',', false);
			for (int i = 0; i < items.Length; i++)
			{
				// Separator is added before every element after the first, including for targets
				// whose branch below adds no element text.
				if (i > 0)
				{
					result += ", ";
				}
				string value = items[i].Trim();
				if (_g23 || _g45)
				{
					// A braced element whose own type is again a vector is converted recursively
					// with the inner type arguments, then re-braced.
					if (_g3044.Copyright_LorriVik_g3046(value, '{'))
					{
						int angleIndex = elementType.IndexOf('<');
						if (angleIndex > -1)
						{
							string innerType = Copyright_LorriVik_g181._g187(elementType, angleIndex);
							if (_g3044._g3048(innerType, Copyright_LorriVik_g3021._g3037(_g3020.STLVector)))
							{
								// _g83 aborts the whole conversion before any recursion, so the
								// caller keeps its original text.
								if (_g83)
								{
									return false;
								}
								string innerItems = Copyright_LorriVik_g181._g187(value, 0);
								// The recursive call's return value is ignored; if it declines,
								// innerItems is re-braced unchanged.
								_g735("<" + innerType + ">", ref innerItems);
								value = "{" + innerItems + "}";
							}
						}
					}
					result = result + _g2549.Copyright_LorriVik_g2586 + " " + elementType + " " + value;
					continue;
				}
				// Python-style output: elements are bare list literals, so braces become square
				// brackets and no type or prefix is emitted.
				if (Copyright_LorriVik_g26)
				{
					if (_g3044.Copyright_LorriVik_g3046(value, '{'))
					{
						int angleIndex = elementType.IndexOf('<');
						if (angleIndex > -1)
						{
							string innerType = Copyright_LorriVik_g181._g187(elementType, angleIndex);
							if (_g3044._g3048(innerType, Copyright_LorriVik_g3021._g3037(_g3020.STLVector)))
							{
								if (_g83)
								{
									return false;
								}
								string innerItems = Copyright_LorriVik_g181._g187(value, 0);

								_g735("<" + innerType + ">", ref innerItems);
								// Nested vector rows become "[...]" after their own elements have
								// been converted.
								value = "[" + innerItems + "]";
							}
							else if (_g3044._g3047(value, '}'))
							{
								value = "[" + value.Substring(1, value.Length - 2).Trim() + "]";
							}
						}
					}
					result += value;
					continue;
				}
				// Java-style output: every element becomes a constructor over Arrays.asList of its
				// items.
				if (_g24)
				{
					if (_g3044.Copyright_LorriVik_g3046(value, '{'))
					{
						int angleIndex = elementType.IndexOf('<');
						if (angleIndex > -1)
						{
							string innerType = Copyright_LorriVik_g181._g187(elementType, angleIndex);
							if (_g3044._g3048(innerType, Copyright_LorriVik_g3021._g3037(_g3020.STLVector)))
							{
								if (_g83)
								{
									return false;
								}
								string innerItems = Copyright_LorriVik_g181._g187(value, 0);
								_g735("<" + innerType + ">", ref innerItems);
								value = "{" + innerItems + "}";
							}
						}
					}
					// The outer braces are stripped because Arrays.asList takes the items as plain
					// arguments, e.g. "{1, 2}" gives "X vector<int>(Arrays.asList(1, 2))".
					if (_g3044.Copyright_LorriVik_g3046(value, '{') && _g3044._g3047(value, '}'))
					{
						value = value.Substring(1, value.Length - 2);
					}
					result = result + _g2549.Copyright_LorriVik_g2586 + " " + elementType + "(Arrays.asList(" + value + "))";
				}
				else
				{
					// Only _g25 produces element text here; any other target skips the element.
					if (!_g25)
					{
						continue;
					}
					if (_g3044.Copyright_LorriVik_g3046(value, '{'))
					{
						// Under _g25 type arguments are written in parentheses with "Of", so the
						// inner type is found after '(' rather than '<'.
						int parenIndex = elementType.IndexOf('(');
						if (parenIndex > -1)
						{
							string innerType = Copyright_LorriVik_g181._g187(elementType, parenIndex);
							if (_g3044._g3048(innerType, "Of " + Copyright_LorriVik_g3021._g3037(_g3020.STLVector)))
							{
								if (_g83)
								{
									return false;
								}
								string innerItems = Copyright_LorriVik_g181._g187(value, 0);
								_g735("(" + innerType + ")", ref innerItems);
								value = "{" + innerItems + "}";
							}
						}
					}
					// Element becomes prefix, type, "From" and the braced items, matching
					// collection-initializer syntax with From.
					result = result + _g2549.Copyright_LorriVik_g2586 + " " + elementType + " From " + value;
				}
			}
			// The converted list replaces the caller's text only after every element succeeded.
			initializer = result;

			return true;
		}
		return false;
	}

	/// <summary>
	/// Rewrites a vector, map or unordered_map expression into the target's construction form.
	/// Handles two shapes: a brace list ending in '}' (optionally preceded by the container type)
	/// and a constructor call "container&lt;T&gt;(...)" whose argument may be a brace list. Returns
	/// false when the expression is not one of these containers or a Python/Java map entry is
	/// malformed; the ref may already have been trimmed in that case.
	/// </summary>
	public static bool Copyright_LorriVik_g736(ref string expression, string typeArguments, string containerType)
	{
		// Without type arguments there is no element type to use, so nothing is attempted.
		if (typeArguments.Length == 0)
		{
			return false;
		}
		if (containerType != Copyright_LorriVik_g3021._g3037(_g3020.STLVector) && containerType != Copyright_LorriVik_g3021._g3037(_g3020.STLMap) && containerType != Copyright_LorriVik_g3021._g3037(_g3020.STLUnorderedMap))
		{
			return false;
		}
		if (!Copyright_LorriVik_g3021.Copyright_LorriVik_g3031(containerType))
		{
			return false;
		}
		// Strips one redundant outer brace pair around a whole constructor call, e.g.
		// "{vector<int>(a)}" becomes "vector<int>(a)". The matching brace of position 0 must be
		// the last character and the text before it must end in ')'.
		if (_g3044.Copyright_LorriVik_g3046(expression, '{') && _g3044._g3047(expression, '}') && Copyright_LorriVik_g181._g189(expression, 0) == expression.Length - 1 && Copyright_LorriVik_g3076._g3140(expression, expression.Length - 2) == ')' && (Copyright_LorriVik_g3076._g3100(expression, 1, containerType, false, true, true) || Copyright_LorriVik_g3076._g3100(expression, 1, _g2549.Copyright_LorriVik_g2586 + " " + containerType, false, true, true)))
		{
			expression = expression.Substring(1, expression.Length - 2).Trim();
		}
		// Alias kept for readability; it always equals containerType within this method.
		string containerName = containerType;
		// First shape: a brace initializer, possibly written as "vector<int> {1, 2}".
		if (_g3044._g3047(expression, '}'))
		{
			if (_g3044._g3048(expression, containerType) || _g3044._g3048(expression, _g2549.Copyright_LorriVik_g2586 + " " + containerType))
			{
				int braceIndex = expression.IndexOf('{');
				// Under _g25 the type arguments end with ')' as in "(Of T)"; elsewhere they end
				// with '>'. Only then is the type text before the brace dropped, so "vector<int>
				// {1, 2}" becomes "{1, 2}".
				if (_g25)
				{
					if (typeArguments.Length > 0 && Copyright_LorriVik_g3076._g3140(expression, braceIndex - 1) == ')')
					{
						expression = expression.Remove(0, braceIndex);
					}
				}
				else if (typeArguments.Length > 0 && Copyright_LorriVik_g3076._g3140(expression, braceIndex - 1) == '>')
				{
					expression = expression.Remove(0, braceIndex);
				}
			}
			// Past this point openBrace is always 0 and closeBrace is its match; both must stay in
			// sync with every later edit of expression.
			if (_g3044.Copyright_LorriVik_g3046(expression, '{'))
			{
				int openBrace = 0;
				int closeBrace = Copyright_LorriVik_g181._g189(expression, openBrace);
				if (_g49)
				{
					if (containerName == "System.Collections.Generic.List")
					{
						string elementType = _g2288._g2303(typeArguments);
						Copyright_LorriVik_g486._g493(ref expression, elementType, Copyright_LorriVik_g226.ListType, -1, false, openBrace, ref closeBrace);
					}
				}
				else if (Copyright_LorriVik_g26 || _g45)
				{
					if (containerName == "list")
					{
						string elementType = _g2288._g2303(typeArguments);
						Copyright_LorriVik_g486._g493(ref expression, elementType, Copyright_LorriVik_g226.ListType, -1, false, openBrace, ref closeBrace);
					}
				}
				else if (_g24 && containerName == "java.util.ArrayList")
				{
					string elementType = _g2288._g2303(typeArguments);
					Copyright_LorriVik_g486._g493(ref expression, elementType, Copyright_LorriVik_g226.ListType, -1, false, openBrace, ref closeBrace);
				}
				// Text strictly between the outer braces.
				string contents = Copyright_LorriVik_g181._g187(expression, openBrace, closeBrace);
				string vectorName = Copyright_LorriVik_g3021._g3037(_g3020.STLVector);
				// Collapses an element written as "vector<T>({...})": the parenthesised brace
				// group is replaced by its inner items so later steps see a plain list.
				if (_g3044._g3048(contents, _g2549.Copyright_LorriVik_g2586 + " " + vectorName) || _g3044._g3048(contents, vectorName))
				{
					int afterVector = _g3044._g3053(contents, vectorName) + Copyright_LorriVik_g3021._g3037(_g3020.STLVector).Length;
					if ((_g25 && afterVector < contents.Length && Copyright_LorriVik_g3076._g3100(contents, afterVector, "(Of ", false, true, true)) || (!_g25 && afterVector < contents.Length && Copyright_LorriVik_g3076._g3138(contents, afterVector) == '<'))
					{
						int typeOpen = ((!_g25) ? contents.IndexOf('<', afterVector) : contents.IndexOf('(', afterVector));
						int typeClose = ((!_g25) ? Copyright_LorriVik_g181.Copyright_LorriVik_g211(contents, typeOpen) : Copyright_LorriVik_g181._g189(contents, typeOpen));
						// The type-argument close must be followed by '(' to count as a
						// constructor call; otherwise the element is left as written.
						if (typeClose > -1 && typeClose + 1 < contents.Length && Copyright_LorriVik_g3076._g3138(contents, typeClose + 1) == '(')
						{
							int parenOpen = contents.IndexOf('(', typeClose + 1);
							int parenClose = Copyright_LorriVik_g181._g189(contents, parenOpen);
							if (parenClose > -1)
							{
								string parenContents = Copyright_LorriVik_g181._g187(contents, parenOpen, parenClose);
								// Only a single brace group that fills the whole parentheses is
								// unwrapped; "({1}, {2})" fails the match check and is kept.
								if (parenContents.Length > 0 && _g3044.Copyright_LorriVik_g3046(parenContents, '{') && _g3044._g3047(parenContents, '}') && Copyright_LorriVik_g181._g189(parenContents, 0) == parenContents.Length - 1)
								{
									string unwrapped = Copyright_LorriVik_g181.Copyright_LorriVik_g186(parenContents, 0, parenContents.Length - 1);
									// The replacement is done on expression, so closeBrace is
									// recomputed right after because the text got shorter.
									expression = Copyright_LorriVik_g3076._g3118(expression, contents, unwrapped, false, true, true);

									contents = unwrapped;
									closeBrace = Copyright_LorriVik_g181._g189(expression, openBrace);
								}
							}
						}
					}
				}
				// Nested vectors are rewritten through _g735; on success the brace interior is
				// replaced by the converted elements and closeBrace found again.
				if (contents.Length > 0 && containerType == vectorName && _g735(typeArguments, ref contents))
				{
					expression = Copyright_LorriVik_g3076._g3117(expression, openBrace + 1, closeBrace - openBrace - 1, contents);
					closeBrace = Copyright_LorriVik_g181._g189(expression, openBrace);
				}
				// Emits "new" + container + type arguments + "()" before the brace list, e.g. "new
				// List<int>() {1, 2}"; an empty list gives just "new List<int>()".
				if (_g23 || _g45)
				{
					expression = ((contents.Length != 0) ? ("new " + containerName + typeArguments + "() " + expression) : ("new " + containerName + typeArguments + "()"));
				}
				else if (_g25)
				{
					// Inserts the constructor and "From" before the brace list instead of
					// prepending, which is equivalent here because openBrace is 0.
					expression = ((contents.Length != 0) ? expression.Insert(openBrace, "New " + containerName + typeArguments + "() From ") : ("New " + containerName + typeArguments + "()"));
				}
				else if (Copyright_LorriVik_g26)
				{
					// Python lists drop the braces entirely and use the (possibly converted)
					// contents in square brackets.
					if (containerType == "list")
					{
						expression = "[" + contents + "]";
					}
					else if (containerType == "dict")
					{
						// Python dicts: every entry must be a braced key/value pair such as "{k,
						// v}", else the whole rewrite is refused.
						string body = Copyright_LorriVik_g181._g187(expression, openBrace);
						if (body.Length > 0)
						{
							string[] entries = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(body, ',', false);
							bool invalid = false;
							foreach (string entry in entries)
							{
								// Each entry is checked at both ends before any output is built,
								// so a refusal leaves no partial dict text.
								if (!Copyright_LorriVik_g3076._g3100(entry, 0, '{', true) || !Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(entry, -1, '}', true))
								{
									invalid = true;
									break;
								}
							}
							if (invalid)
							{
								return false;
							}
							// Example: body "{1, 2}, {3, 4}" gives "1: 2, 3: 4", then "{1: 2, 3:
							// 4}".
							string pairs = "";
							for (int j = 0; j < entries.Length; j++)
							{
								string pair = entries[j].Trim();
								pair = pair.Substring(1, pair.Length - 2).Trim();
								if (j > 0)
								{
									pairs += ", ";
								}
								string[] parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(pair, ',', false);
								// An entry with more or fewer than two comma-separated parts
								// cannot be a key/value pair and makes the method return false.
								if (parts.Length == 2)
								{
									pairs = pairs + parts[0].Trim() + ": " + parts[1].Trim();
									continue;
								}
								invalid = true;
								break;
							}
							if (invalid)
							{
								return false;
							}
							// An empty body leaves expression as the original empty braces, which
							// already read as an empty dict.
							expression = "{" + pairs + "}";
						}
					}
				}
				else if (_g24)
				{
					// Java: an empty initializer becomes a plain no-argument construction.
					if (contents.Length == 0)
					{
						expression = "new " + containerName + typeArguments + "()";
					}
					else if (containerType == vectorName)
					{
						// The closing brace is replaced first so that openBrace still points at
						// the opening brace; doing the opening one first would shift closeBrace.
						// Result: "new ArrayList<T>(java.util.Arrays.asList(1, 2))".
						expression = Copyright_LorriVik_g3076._g3117(expression, closeBrace, 1, "))");
						expression = Copyright_LorriVik_g3076._g3117(expression, openBrace, 1, "new ArrayList" + typeArguments + "(java.util.Arrays.asList(");
					}
					else if (containerType == Copyright_LorriVik_g3021._g3037(_g3020.STLMap) || containerType == Copyright_LorriVik_g3021._g3037(_g3020.STLUnorderedMap))
					{
						// Java maps: each braced pair becomes java.util.Map.entry(k, v) inside
						// Map.ofEntries passed to the map's constructor.
						string body = Copyright_LorriVik_g181._g187(expression, openBrace);
						if (body.Length > 0)
						{
							string[] entries = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(body, ',', false);
							bool invalid = false;
							foreach (string entry in entries)
							{
								if (!Copyright_LorriVik_g3076._g3100(entry, 0, '{', true) || !Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(entry, -1, '}', true))
								{
									invalid = true;
									break;
								}
							}
							if (invalid)
							{
								return false;
							}
							string entryList = "";
							for (int k = 0; k < entries.Length; k++)
							{
								string pair = entries[k].Trim();
								pair = pair.Substring(1, pair.Length - 2).Trim();
								if (k > 0)
								{
									entryList += ", ";
								}
								// The pair text is reused verbatim as the two arguments, so "{1,
								// 2}" becomes "java.util.Map.entry(1, 2)".
								entryList = entryList + "java.util.Map.entry(" + pair + ")";
							}
							// Example: "{{1, 2}, {3, 4}}" gives "new
							// X<T>(java.util.Map.ofEntries(java.util.Map.entry(1, 2),
							// java.util.Map.entry(3, 4)))".
							expression = "new " + containerName + typeArguments + "(java.util.Map.ofEntries(" + entryList + "))";
						}
					}
				}
			}
			// Any brace-form input reaching here counts as handled, even if no branch changed it.
			return true;
		}
		// Second shape: the expression must begin with the container and its opening type bracket,
		// "(Of " under _g25 or "<" elsewhere, with or without the prefix; otherwise false.
		if ((!_g25 || (!_g3044._g3048(expression, _g2549.Copyright_LorriVik_g2586 + " " + containerType + "(Of ") && !_g3044._g3048(expression, containerType + "(Of "))) && (_g25 || (!_g3044._g3048(expression, _g2549.Copyright_LorriVik_g2586 + " " + containerType + "<") && !_g3044._g3048(expression, containerType + "<"))))
		{
			return false;
		}
		// The type-argument bracket is matched with the '<' matcher or, under _g25, the
		// parenthesis matcher.
		int typeArgsOpen = ((!_g25) ? expression.IndexOf('<') : expression.IndexOf('('));
		int typeArgsClose = ((!_g25) ? Copyright_LorriVik_g181.Copyright_LorriVik_g211(expression, typeArgsOpen) : Copyright_LorriVik_g181._g189(expression, typeArgsOpen));
		// A '(' after the type arguments marks constructor arguments; without it the text is left
		// unchanged but still reported as handled.
		if (typeArgsClose > -1 && typeArgsClose < expression.Length - 1 && Copyright_LorriVik_g3076._g3138(expression, typeArgsClose + 1) == '(')
		{
			int ctorParen = expression.IndexOf('(', typeArgsClose + 1);
			// ctorArgs holds the text between the constructor parentheses.
			string ctorArgs = Copyright_LorriVik_g181._g187(expression, ctorParen);
			// A brace list as the constructor argument, as in "vector<int>({1, 2})", is moved out
			// of the parentheses into the target's initializer form.
			if (_g3044.Copyright_LorriVik_g3046(ctorArgs, '{'))
			{
				int listOpen = expression.IndexOf('{', ctorParen);
				int listClose = Copyright_LorriVik_g181._g189(expression, listOpen);
				string listContents = Copyright_LorriVik_g181._g187(expression, listOpen, listClose);
				string vectorName = Copyright_LorriVik_g3021._g3037(_g3020.STLVector);
				if (_g3044._g3048(listContents, _g2549.Copyright_LorriVik_g2586 + " " + vectorName) || _g3044._g3048(listContents, vectorName))
				{
					int afterVector = _g3044._g3053(listContents, vectorName) + vectorName.Length;
					if ((_g25 && afterVector < listContents.Length && Copyright_LorriVik_g3076._g3100(listContents, afterVector, "(Of ", false, true, true)) || (!_g25 && afterVector < listContents.Length && Copyright_LorriVik_g3076._g3138(listContents, afterVector) == '<'))
					{
						int typeOpen = ((!_g25) ? listContents.IndexOf('<', afterVector) : listContents.IndexOf('(', afterVector));
						int typeClose = ((!_g25) ? Copyright_LorriVik_g181.Copyright_LorriVik_g211(listContents, typeOpen) : Copyright_LorriVik_g181._g189(listContents, typeOpen));
						if (typeClose > -1 && typeClose + 1 < listContents.Length && Copyright_LorriVik_g3076._g3138(listContents, typeClose + 1) == '(')
						{
							int parenOpen = listContents.IndexOf('(', typeClose + 1);
							int parenClose = Copyright_LorriVik_g181._g189(listContents, parenOpen);
							if (parenClose > -1)
							{
								string parenContents = Copyright_LorriVik_g181._g187(listContents, parenOpen, parenClose);
								if (parenContents.Length > 0 && _g3044.Copyright_LorriVik_g3046(parenContents, '{') && _g3044._g3047(parenContents, '}') && Copyright_LorriVik_g181._g189(parenContents, 0) == parenContents.Length - 1)
								{
									string unwrapped = Copyright_LorriVik_g181.Copyright_LorriVik_g186(parenContents, 0, parenContents.Length - 1);
									expression = Copyright_LorriVik_g3076._g3118(expression, listContents, unwrapped, false, true, true);
									listContents = unwrapped;
									ctorArgs = "{" + listContents + "}";
									listClose = Copyright_LorriVik_g181._g189(expression, listOpen);
								}
							}
						}
					}
				}
				// Nested vector lists are converted by _g735; ctorArgs is re-braced from the new
				// contents so the output below uses them.
				if (listContents.Length > 0 && containerType == vectorName && _g735(typeArguments, ref listContents))
				{
					ctorArgs = "{" + listContents + "}";
				}
				// The brace group is cut from inside the parentheses and appended after them, so
				// "List<int>({1, 2})" becomes "List<int>() {1, 2}".
				if (_g23 || _g45)
				{
					// Removal covers the braces themselves (listClose - listOpen + 1 characters);
					// the parentheses stay.
					expression = expression.Remove(listOpen, 1 + listClose - listOpen);
					if (listContents.Length != 0)
					{
						expression = expression + " " + ctorArgs;
					}
				}
				else if (_g25)
				{
					// Same cut as above, but the list is attached with "From".
					expression = expression.Remove(listOpen, 1 + listClose - listOpen);
					if (listContents.Length != 0)
					{
						expression = expression + " From " + ctorArgs;
					}
				}
				else if (Copyright_LorriVik_g26)
				{
					// Python: the constructor call is replaced wholesale by a list literal or, for
					// dicts, by the same pair conversion as in the brace form.
					if (containerType == "list")
					{
						expression = "[" + listContents + "]";
					}
					else if (containerType == "dict")
					{
						string body = Copyright_LorriVik_g181._g187(expression, listOpen);
						if (body.Length > 0)
						{
							string[] entries = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(body, ',', false);
							bool invalid = false;
							foreach (string entry in entries)
							{
								if (!Copyright_LorriVik_g3076._g3100(entry, 0, '{', true) || !Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(entry, -1, '}', true))
								{
									invalid = true;
									break;
								}
							}
							if (invalid)
							{
								return false;
							}
							string pairs = "";
							for (int l = 0; l < entries.Length; l++)
							{
								string pair = entries[l].Trim();
								pair = pair.Substring(1, pair.Length - 2).Trim();
								if (l > 0)
								{
									pairs += ", ";
								}
								string[] parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(pair, ',', false);
								if (parts.Length == 2)
								{
									pairs = pairs + parts[0].Trim() + ": " + parts[1].Trim();
									continue;
								}
								invalid = true;
								break;
							}
							if (invalid)
							{
								return false;
							}
							expression = "{" + pairs + "}";
						}
					}
				}
				else if (_g24)
				{
					// Java with an empty list: just the empty braces are removed, leaving
					// "X<T>()".
					if (listContents.Length == 0)
					{
						expression = expression.Remove(listOpen, 1 + listClose - listOpen);
					}
					else if (containerType == vectorName)
					{
						// Java vector: the brace group is removed and its items passed through
						// java.util.Arrays.asList right after the opening parenthesis. ctorParen
						// precedes listOpen, so that removal does not move the insert point.
						expression = expression.Remove(listOpen, 1 + listClose - listOpen);
						Copyright_LorriVik_g181._g187(typeArguments, 0);
						// Outer braces are stripped because Arrays.asList takes the items as
						// separate arguments.
						if (_g3044.Copyright_LorriVik_g3046(ctorArgs, '{') && _g3044._g3047(ctorArgs, '}'))
						{
							ctorArgs = ctorArgs.Substring(1, ctorArgs.Length - 2);
						}
						expression = expression.Insert(ctorParen + 1, "java.util.Arrays.asList(" + ctorArgs + ")");
					}
					else if (containerType == Copyright_LorriVik_g3021._g3037(_g3020.STLMap) || containerType == Copyright_LorriVik_g3021._g3037(_g3020.STLUnorderedMap))
					{
						string body = Copyright_LorriVik_g181._g187(expression, listOpen);
						if (body.Length > 0)
						{
							string[] entries = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(body, ',', false);
							bool invalid = false;
							foreach (string entry in entries)
							{
								if (!Copyright_LorriVik_g3076._g3100(entry, 0, '{', true) || !Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(entry, -1, '}', true))
								{
									invalid = true;
									break;
								}
							}
							if (invalid)
							{
								return false;
							}
							string entryList = "";
							for (int m = 0; m < entries.Length; m++)
							{
								string pair = entries[m].Trim();
								pair = pair.Substring(1, pair.Length - 2).Trim();
								if (m > 0)
								{
									entryList += ", ";
								}
								entryList = entryList + "java.util.Map.entry(" + pair + ")";
							}
							// The brace group is removed before insertion at ctorParen + 1, which
							// stays valid because the removed span lies after the opening
							// parenthesis.
							expression = expression.Remove(listOpen, 1 + listClose - listOpen);
							expression = expression.Insert(ctorParen + 1, "java.util.Map.ofEntries(" + entryList + ")");
						}
					}
				}
			}
			else if (Copyright_LorriVik_g26)
			{
				// Python with non-brace constructor arguments: no arguments give an empty literal,
				// otherwise the builtin list()/dict() is called on them, e.g. "list(other)".
				if (containerType == "list")
				{
					if (ctorArgs.Length == 0)
					{
						expression = "[]";
					}
					else
					{
						expression = "list(" + ctorArgs + ")";
					}
					return true;
				}
				if (containerType == "dict")
				{
					if (ctorArgs.Length == 0)
					{
						expression = "{}";
					}
					else
					{
						expression = "dict(" + ctorArgs + ")";
					}
					return true;
				}
			}
		}
		// Constructor shapes that match none of the branches are still reported as handled, with
		// expression left as it was.
		return true;
	}

	/// <summary>
	/// Expands a line like "std::tie(a, b) = src;" into separate assignments appended to output,
	/// each on a new line with the line's indentation. Returns true only when the right side parses
	/// as the pair/tuple helper type and the tie list is not empty. line is rewritten in place even
	/// when false is returned.
	/// </summary>
	public static bool _g737(ref string line, StringBuilder output)
	{
		// When the condition in _g620 for "tie" holds, a bare "tie(" is qualified so the check
		// below recognises it.
		if (_g620._g708("tie"))
		{
			line = Copyright_LorriVik_g3076._g3119(line, "tie(", "std::tie(", true, true);
		}
		if (Copyright_LorriVik_g3076._g3100(line, 0, "std::tie(", true, true, true))
		{
			// ignore is qualified the same way so skipped positions compare equal to "std::ignore"
			// below.
			line = Copyright_LorriVik_g3076._g3119(line, "ignore", "std::ignore", true, true);
			int tieOpen = line.IndexOf('(');
			int tieClose = Copyright_LorriVik_g181._g189(line, tieOpen);
			// Only an assignment directly after the closing parenthesis of the tie list is
			// handled.
			if (tieClose > -1 && tieClose < line.Length - 1 && Copyright_LorriVik_g3076._g3138(line, tieClose + 1) == '=')
			{
				int equalsIndex = line.IndexOf('=', tieClose + 1);
				// Source expression: everything after '=', with trailing semicolons and spaces
				// removed so member access can be appended.
				string source = line.Substring(equalsIndex + 1).Trim().TrimEnd(';', ' ');
				// The source must parse fully as a call with arguments and no trailing text; a
				// plain variable or a call followed by more code is not expanded.
				if (_g3505._g3188(source, out var typeName, out var arguments, out var remainder, false, false) && arguments.Length > 0 && remainder.Length == 0)
				{
					// Any other constructed type is refused, since the emitted .first/.second,
					// [0]/[1] or .ItemN access only fits the pair/tuple helper.
					if (typeName != HelperClassesCPlusToJava.PairTupleClassNamePackageQualified)
					{
						return false;
					}
					string targets = Copyright_LorriVik_g181._g187(line, tieOpen, tieClose);
					if (targets.Length > 0)
					{
						// Indentation of the original line, reused for every emitted assignment.
						string indent = Copyright_LorriVik_g3076._g3094(line);
                        string[] names = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(targets, ',', false);
						// Java: only a two-name tie is expanded, using .first and .second; a
						// longer list emits nothing yet still returns true.
						if (_g24)
						{
							if (names.Length == 2)
							{
								for (int i = 0; i < names.Length; i++)
								{
									string name = names[i].Trim();
									if (!(name == "std::ignore"))
									{
										if (i == 0)
										{
											output.Append("\r\n" + indent + name + " = " + source + ".first;");
										}
										else if (i == 1)
										{
											output.Append("\r\n" + indent + name + " = " + source + ".second;");
										}
									}
								}
							}
						}
						else if (Copyright_LorriVik_g26)
						{
							// Python: two names read indices 0 and 1 of the source, with no
							// semicolon.
							if (names.Length == 2)
							{
								for (int j = 0; j < names.Length; j++)
								{
									string name = names[j].Trim();
									if (!(name == "std::ignore"))
									{
										if (j == 0)
										{
											output.Append("\r\n" + indent + name + " = " + source + "[0]");
										}
										else if (j == 1)
										{
											output.Append("\r\n" + indent + name + " = " + source + "[1]");
										}
									}
								}
							}
						}
						else if (_g49)
						{
							// _g49 handles any number of names through .Item1, .Item2, ...; for
							// example "std::tie(a, std::ignore, c) = S" yields "a = S.Item1" and
							// "c = S.Item3".
							for (int k = 0; k < names.Length; k++)
							{
								string name = names[k].Trim();
								if (!(name == "std::ignore"))
								{
									output.Append("\r\n" + indent + name + " = " + source + ".Item" + (k + 1));
									// Semicolons are omitted under _g25, whose statements end at
									// the line break.
									if (!_g25)
									{
										output.Append(";");
									}
								}
							}
						}
						// Reports handled once the tie list is non-empty, whichever target branch
						// ran.
						return true;
					}
				}
			}
		}

		// Lines that are not a std::tie assignment of the pair/tuple helper fall through to here.
		return false;
	}
}
