/*
 * Static helpers that rewrite source text into C++ during conversion, one line or a list of lines
 * at a time. Branches guarded by App._g17 use Java names such as hasNext and java.lang.String, and
 * branches guarded by App._g22 use C# names such as MoveNext and System.String. Most methods take
 * the line by ref, edit it in place by index arithmetic and resume scanning just past each change.
 * Several also insert lines into the caller's list, in an order chosen so earlier insertion points
 * stay valid. Per-class registries keyed by the current class key are shared static state that
 * _g1300 and _g1317 reset, and most scanning loops return early once App._g58 is set.
 */
using System;


using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Linq;
namespace CSharpToCPlusPlus;

/// <summary>
/// Every member is static, so the registries below are shared by all callers until one of the reset
/// methods clears them.
/// </summary>
internal static class _g1290
{
	public const string Copyright_LorriVik_g1291 = "lock_object";
	/// <summary>
	/// Appended to a line by _g1358 and later found in collected text by _g1359, which removes it
	/// again and moves the marked class definition out of its enclosing class.
	/// </summary>
	private const string InnerClassMarker = "DorbevoInnerClassExtendingOuterClass";
	/// <summary>
	/// Standard container names tried in turn by _g1388 when it looks for an initializer that
	/// repeats the declared type, such as std::map&lt;K, V&gt; m = std::map&lt;K, V&gt;();.
	/// </summary>
	private static readonly List<string> CollectionTypeNames;
	/// <summary>
	/// Names added by _g1318 and cleared by _g1317. A '.' after one of these names is left
	/// unchanged by _g1342, and _g1320 uses the list to test the name that stands before an '='.
	/// </summary>
	private static readonly List<string> QualifierNames;
	/// <summary>
	/// Member names that make _g1342 turn a '.' into '-&gt;' once its earlier, more specific rules
	/// have not decided the case. Filled once in the type initializer and never cleared.
	/// </summary>
	private static readonly HashSet<string> ArrowMemberNames;
	/// <summary>
	/// Suffixes that, after an index-of call, mean the search succeeded; _g1392 replaces the
	/// matching text with != std::wstring::npos. Spaced and unspaced forms are both listed because
	/// the match is a plain prefix test on the text after the call.
	/// </summary>
	private static readonly List<string> FoundComparisons;
	/// <summary>
	/// Counterpart of the list above for a failed search; the match is rewritten to ==
	/// std::wstring::npos.
	/// </summary>
	private static readonly List<string> NotFoundComparisons;
	/// <summary>
	/// Entries added by _g1329 and searched front to back by _g567, so the earliest added mapping
	/// that matches a name wins.
	/// </summary>
	private static readonly List<_g553> TypeMappings;
	/// <summary>
	/// Keys of classes whose destructor _g1313 has already written. _g1322 adds the current class
	/// and _g1323 tests it, so _g1313 writes at most one destructor per class key.
	/// </summary>
	private static readonly HashSet<string> ClassesWithDestructor;
	/// <summary>
	/// Per-class name lists keyed by the current class key. Duplicates are kept, so a class with
	/// the same name added twice no longer has a single entry for the property that returns the
	/// only name.
	/// </summary>
	private static readonly Dictionary<string, List<string>> ClassNameEntries;

	/// <summary>
	/// Runs once, the first time the class is used. The Java-style member names are added only if
	/// App._g17 is already true at that moment; a flag changed afterwards does not alter the set.
	/// </summary>
	static _g1290()
	{
		CollectionTypeNames = new List<string> {"std::vector", "std::unordered_map", "std::map", "std::stack", "std::deque", "std::queue", "std::list", "std::set", "std::unordered_set"};

		QualifierNames = new List<string>();

		ArrowMemberNames = new HashSet<string>();

		FoundComparisons = new List<string> {"> -1", ">-1", ">= 0", ">=0", "!= -1", "!=-1"};

		NotFoundComparisons = new List<string> {"== -1", "==-1", "< 0", "<0"};

		TypeMappings = new List<_g553>();

		ClassesWithDestructor = new HashSet<string>();
		ClassNameEntries = new Dictionary<string, List<string>>();

		// The set uses the default case-sensitive string comparer, so lowercase spellings such as
		// append and toString are entries separate from Append and ToString.
		ArrowMemberNames.Add("Activate");
		ArrowMemberNames.Add("Add");
		ArrowMemberNames.Add("AddFirst");
		ArrowMemberNames.Add("AddLast");
		ArrowMemberNames.Add("AddRange");
		ArrowMemberNames.Add("Append");
		ArrowMemberNames.Add("AppendLine");
		ArrowMemberNames.Add("BackColor");
		ArrowMemberNames.Add("BeginUpdate");
		ArrowMemberNames.Add("Capacity");
		ArrowMemberNames.Add("Checked");
		ArrowMemberNames.Add("Clear");
		ArrowMemberNames.Add("Clone");
		ArrowMemberNames.Add("Close");
		ArrowMemberNames.Add("CompareTo");
		ArrowMemberNames.Add("Contains");
		ArrowMemberNames.Add("ContainsKey");
		ArrowMemberNames.Add("ContainsValue");
		ArrowMemberNames.Add("CopyTo");
		ArrowMemberNames.Add("Count");
		ArrowMemberNames.Add("Enabled");
		ArrowMemberNames.Add("EndsWith");
		ArrowMemberNames.Add("EndUpdate");
		ArrowMemberNames.Add("Equals");
		ArrowMemberNames.Add("Focus");
		ArrowMemberNames.Add("ForeColor");
		ArrowMemberNames.Add("FullName");
		ArrowMemberNames.Add("GetEnumerator");
		ArrowMemberNames.Add("GetHashCode");
		ArrowMemberNames.Add("GetLength");
		ArrowMemberNames.Add("GetLowerBound");
		ArrowMemberNames.Add("GetType");
		ArrowMemberNames.Add("GetTypeCode");
		ArrowMemberNames.Add("GetUpperBound");
		ArrowMemberNames.Add("Handle");
		ArrowMemberNames.Add("Height");
		ArrowMemberNames.Add("Hide");
		ArrowMemberNames.Add("IndexOf");
		ArrowMemberNames.Add("IndexOfAny");
		ArrowMemberNames.Add("Initialize");
		ArrowMemberNames.Add("Insert");
		ArrowMemberNames.Add("Keys");
		ArrowMemberNames.Add("LastIndexOf");
		ArrowMemberNames.Add("LastIndexOfAny");
		ArrowMemberNames.Add("Left");
		ArrowMemberNames.Add("Length");
		ArrowMemberNames.Add("MaxLength");
		ArrowMemberNames.Add("MinLength");
		ArrowMemberNames.Add("Name");
		ArrowMemberNames.Add("MemberwiseClone");
		ArrowMemberNames.Add("MoveNext");
		ArrowMemberNames.Add("Open");
		ArrowMemberNames.Add("Peek");
		ArrowMemberNames.Add("Pop");
		ArrowMemberNames.Add("Push");
		ArrowMemberNames.Add("Refresh");
		ArrowMemberNames.Add("Remove");
		ArrowMemberNames.Add("RemoveAt");
		ArrowMemberNames.Add("RemoveFirst");
		ArrowMemberNames.Add("RemoveLast");
		ArrowMemberNames.Add("Replace");
		ArrowMemberNames.Add("Reset");
		ArrowMemberNames.Add("Select");
		ArrowMemberNames.Add("SelectAll");
		ArrowMemberNames.Add("ShowDialog");
		ArrowMemberNames.Add("Split");
		ArrowMemberNames.Add("StartsWith");
		ArrowMemberNames.Add("Substring");
		ArrowMemberNames.Add("Tag");
		ArrowMemberNames.Add("Text");
		ArrowMemberNames.Add("ToArray");
		ArrowMemberNames.Add("ToLower");
		ArrowMemberNames.Add("Top");
		ArrowMemberNames.Add("ToString");
		ArrowMemberNames.Add("ToUpper");
		ArrowMemberNames.Add("Trim");
		ArrowMemberNames.Add("TrimEnd");
		ArrowMemberNames.Add("TrimStart");
		ArrowMemberNames.Add("Update");
		ArrowMemberNames.Add("Value");
		ArrowMemberNames.Add("Values");
		ArrowMemberNames.Add("Visible");
		ArrowMemberNames.Add("Width");
		ArrowMemberNames.Add("append");
		ArrowMemberNames.Add("appendLine");
		ArrowMemberNames.Add("capacity");
		ArrowMemberNames.Add("charAt");
		ArrowMemberNames.Add("clear");
		ArrowMemberNames.Add("ensureCapacity");
		ArrowMemberNames.Add("insert");
		ArrowMemberNames.Add("length");
		ArrowMemberNames.Add("maxCapacity");
		ArrowMemberNames.Add("remove");
		ArrowMemberNames.Add("replace");
		ArrowMemberNames.Add("setLength");
		ArrowMemberNames.Add("toString");

		// Adding a name that is already present, such as clear, leaves the set unchanged.
		if (App._g17)
		{
			ArrowMemberNames.Add("add");
			ArrowMemberNames.Add("addFirst");
			ArrowMemberNames.Add("addLast");
			ArrowMemberNames.Add("clear");
			ArrowMemberNames.Add("close");
			ArrowMemberNames.Add("compareTo");
			ArrowMemberNames.Add("contains");
			ArrowMemberNames.Add("endsWith");
			ArrowMemberNames.Add("get");
			ArrowMemberNames.Add("getFirst");
			ArrowMemberNames.Add("getLast");
			ArrowMemberNames.Add("hasNext");
			ArrowMemberNames.Add("indexOf");
			ArrowMemberNames.Add("isEmpty");
			ArrowMemberNames.Add("iterator");
			ArrowMemberNames.Add("lastIndexOf");
			ArrowMemberNames.Add("listIterator");
			ArrowMemberNames.Add("next");
			ArrowMemberNames.Add("peek");
			ArrowMemberNames.Add("pop");
			ArrowMemberNames.Add("removeFirst");
			ArrowMemberNames.Add("removeLast");
			ArrowMemberNames.Add("size");
			ArrowMemberNames.Add("split");
			ArrowMemberNames.Add("startsWith");
			ArrowMemberNames.Add("substring");
			ArrowMemberNames.Add("toLowerCase");
			ArrowMemberNames.Add("toUpperCase");
			ArrowMemberNames.Add("trim");
		}
	}

	/// <summary>
	/// Clears the class-name entries, type mappings and destructor record. QualifierNames is reset
	/// separately by _g1317, and ArrowMemberNames keeps its fixed contents.
	/// </summary>
	public static void _g1300()
	{
		ClassNameEntries.Clear();

		TypeMappings.Clear();
		ClassesWithDestructor.Clear();
	}

	/// <summary>
	/// Scans the lines for a this used as a value, meaning one that IsStandaloneThis accepts, and
	/// returns true on the first hit. Lines that pass the _g1083._g1089 test against the helper's
	/// marker constant are skipped; every other line goes through that helper's by-ref call before
	/// it is searched. Returns false when nothing is found or when App._g58 becomes set during the
	/// scan.
	/// </summary>
	public static bool Copyright_LorriVik_g1301(List<string> lines)
	{
		for (var lineIndex = 0; lineIndex < lines.Count; lineIndex++)
		{
			if (App._g58)
				return false;

			var line = lines[lineIndex].Trim();

			if (!_g1083._g1089(line, Copyright_LorriVik_g321._g323))
			{
				Copyright_LorriVik_g321._g330(ref line, out _);

				var index = -1;

				// Each search resumes one past the last hit, and the first one starts at 0 because
				// index begins at -1, so every occurrence on the line is checked until the search
				// reports -1.
				while ((index = Copyright_LorriVik_g3466._g3520(line, "this", index + 1, true)) > -1)
				{
					if (IsStandaloneThis(line, index))
						return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Decides whether the this at index is used as a value. It is not when the character before it
	/// is '*' (already dereferenced) or when the next character is '.', '-' or '[' (member access,
	/// arrow or indexer); at the end of the text it is. Examples: return this; gives true, while
	/// this-&gt;x and *this give false.
	/// </summary>
	private static bool IsStandaloneThis(string text, int index)
	{
		if (index > 0 && Copyright_LorriVik_g3466._g3537(text, index - 1) == '*')
			return false;

		// A this that ends the text has no following character to check.
		if (index + "this".Length == text.Length)
			return true;

		var nextChar = Copyright_LorriVik_g3466._g3535(text, index + "this".Length);

		if (nextChar != '.' && nextChar != '-' && nextChar != '[')
			return true;

		return false;
	}

	/// <summary>
	/// Read-only view over the same list, so later _g1329 calls and _g1300 resets show through it.
	/// </summary>
	public static IReadOnlyList<_g553> _g1303 => TypeMappings;

	/// <summary>
	/// Turns a lambda with an expression body into a block body spread over new lines. The arrow is
	/// =&gt; when App._g22 is set and -&gt; when App._g17 is set; with neither flag the line is
	/// left alone. For each arrow, the body text is cut off the line and re-inserted after
	/// lineIndex as an opening brace, the body (with return added when it yields a value) and a
	/// closing brace that carries whatever followed the body. The line itself is truncated so it
	/// ends at the arrow.
	/// </summary>
	public static void _g1304(ref string line, List<string> lines, int lineIndex)
	{
		string arrow;

		if (App._g22)
			arrow = "=>";
		else if (App._g17)
			arrow = "->";
		else
			return;

		var index = -1;

		while ((index = Copyright_LorriVik_g3466._g3519(line, arrow, index + 1, false, true)) > -1)
		{
			if (App._g58)
				return;

			// bodyStart is the first position after the arrow; both arrow forms are two characters
			// long.
			var bodyStart = index + arrow.Length;

			// Nothing after the arrow means the body begins on a later line. The whole method
			// returns, so any later arrow on this line is not examined either.
			if (bodyStart == line.Length || line.Substring(bodyStart).Trim().Length == 0)
				return;

			// When the check for the literal at bodyStart holds, this arrow is left as it is and
			// the search moves on to the next one.
			if (!Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, bodyStart, "ObtaZaToken", true, true, true))
			{
				if (App._g22)
				{
					// In C# mode, an arrow that follows a ')' which is itself followed by a : this
					// or : base chain belongs to a constructor initializer, and the method returns
					// without changes.
					var closeParen = line.LastIndexOf(')', index - 1);

					if (closeParen > -1 &&
						(Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, closeParen + 1, ": this", true, true, true) || Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, closeParen + 1, ":this", true, true, true) ||
						 Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, closeParen + 1, ": base", true, true, true) || Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, closeParen + 1, ":base", true, true, true)))
						return;
				}
				else if (App._g17)
				{
					// In Java mode, an arrow right after a parenthesized group that opens the line
					// and whose first inner character is '*' is skipped.
					if (index > 0 && Copyright_LorriVik_g3466._g3537(line, index - 1) == ')')
					{
						var closeParen = line.LastIndexOf(')', index - 1);
						var openParen = _g410._g423(line, closeParen);

						if ((openParen == 0 || line.Substring(0, openParen).Trim().Length == 0) && Copyright_LorriVik_g3466._g3535(line, openParen + 1) == '*')
							continue;
					}

					// An arrow followed by first or second is also kept as written; it reads as
					// member access, as on a pair, rather than as a lambda.
					if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, bodyStart, "first", false, true, true) || Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, bodyStart, "second", false, true, true))
						continue;
				}

				// A body that already starts with '{' is a block and needs no rewriting.
				if (Copyright_LorriVik_g3466._g3535(line, bodyStart) != '{')
				{
					// start skips the two arrow characters; end defaults to the last character
					// when no terminator is found.
					var start = index + 2;
					var end = line.Length - 1;
					var parens = 0;
					var braces = 0;

					// Finds where the body ends: at the first ';' (kept in the body), at a ','
					// outside nested brackets, or at a ')' or '}' that closes a bracket opened
					// before the lambda (excluded). Example: in f(x -> g(x)); the arrow is at 4
					// and start is 6. The ')' at 10 brings parens back to 0, the ')' at 11 drops
					// it to -1, so end is 10 and the body is g(x) with its leading space.
					for (var i = start; i < line.Length; i++)
					{
						if (line[i] == ';')
						{
							end = i;

							break;
						}

						if (line[i] == ',' && parens == 0 && braces == 0)
						{
							end = i - 1;

							break;
						}

						if (line[i] == '(')
							parens++;
						else if (line[i] == ')')
						{
							parens--;

							// A ')' that only closes a bracket opened inside the body, or one met
							// while inside braces, does not end the body.
							if (parens >= 0 || braces != 0)
								continue;

							end = i - 1;

							break;
						}

						if (line[i] == '{')
							braces++;
						else if (line[i] == '}')
						{
							braces--;

							if (braces >= 0 || parens != 0)
								continue;

							end = i - 1;

							break;
						}
					}

					// The length 1 + end - start covers start through end inclusive.
					var body = line.Substring(start, 1 + end - start);

					// When the body passes the _g1083 test against the arrow, the lambda's real
					// body continues on following lines and is gathered from there; otherwise the
					// whole body is on this line.
					if (_g1083.Copyright_LorriVik_g1091(body, arrow))
					{
						var header = "";
						var foundBrace = false;

						// Walks forward from the next line until a line passing the '{' test has
						// been seen. It then joins the later non-empty lines into header, skipping
						// lines that start with '#', lines equal to ignore and lines passing the
						// marker test, until _g410._g418 finds a match for the first '{' in
						// header.
						for (var nextIndex = lineIndex + 1; nextIndex < lines.Count; nextIndex++)
						{
							var nextLine = lines[nextIndex].TrimEnd();

							if (!foundBrace && Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(nextLine, 0, '{', true))
								foundBrace = true;

							if (foundBrace && nextLine.Length > 0 && !Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(nextLine, 0, Copyright_LorriVik_g321._g324, true, true, true) && nextLine.TrimStart()[0] != '#' && nextLine != "ignore")
							{
								Copyright_LorriVik_g321._g330(ref nextLine, out _);

								header += nextLine;

								var braceIndex = header.IndexOf('{');

								if (_g410._g418(header, braceIndex) > -1)
								{
									var trailing = "";

									if (!_g1083._g1088(nextLine, ';'))
									{
										var continuation = "";

										// There is no increment: each pass removes
										// lines[partIndex], so the following line slides into that
										// slot. Lines are absorbed until one passes the ';' test
										// and does not start with the marker.
										for (var partIndex = nextIndex + 1; partIndex < lines.Count;)
										{
											var part = lines[partIndex].TrimEnd();

											Copyright_LorriVik_g321._g330(ref part, out var comment);

											if (_g1083._g1088(part, ';') && !Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(part, 0, Copyright_LorriVik_g321._g324, true, true, true))
											{
												var trimmedPart = part.TrimStart();

												var combined = body + header + trimmedPart;
												// The combined text is parsed as one expression.
												// When the parse stops short, the unparsed tail of
												// trimmedPart is text that follows the closing
												// brace. Example: if combined is 40 characters and
												// the expression 35, the last 5 characters of
												// trimmedPart become trailing.
												var expression = Copyright_LorriVik_g3641._g3704(combined, -1, _g3639.None);

												if (expression.Length < combined.Length)
												{
													continuation = trimmedPart.Substring(0, trimmedPart.Length - (combined.Length - expression.Length));
													trailing = trimmedPart.Substring(continuation.Length);
												}
												else
												{
													continuation += trimmedPart;
												}

												lines.RemoveAt(partIndex);

												// The out value from the by-ref call is re-attached
												// after the continuation, with the marker constant
												// in front of it.
												if (comment.Length <= 0)
													break;

												continuation = continuation + " " + Copyright_LorriVik_g321._g323 + comment;

												break;
											}

											continuation += part.TrimStart();
											lines.RemoveAt(partIndex);
										}

										// The merged text is put back on the brace line, followed
										// by ';'.
										if (continuation.Length > 0)
											lines[nextIndex] = nextLine + continuation + ";";
									}

									// The line keeps everything up to and including the arrow; the
									// body moves into the inserted lines.
									line = line.Substring(0, bodyStart);

									var indent = Copyright_LorriVik_g3466.Copyright_LorriVik_g3491;

									// Trailing text from the statement goes after the closing
									// brace; without any, the block is closed with };.
									if (trailing.Length > 0)
										lines.Insert(nextIndex + 1, indent + "}" + trailing);
									else
										lines.Insert(nextIndex + 1, indent + "};");

									// The closing line is inserted first, after nextIndex, because
									// inserting at lineIndex + 1 first would shift nextIndex. The
									// two inserts at lineIndex + 1 then place the body first and
									// '{' second, so the brace ends up above the body.
									lines.Insert(lineIndex + 1, indent + _g4208._g4220 + body.TrimStart());
									lines.Insert(lineIndex + 1, indent + "{");

									break;
								}
							}
						}
					}
					else
					{
						// Single-line case: rest is whatever follows the body, such as the )); in
						// f(x -> g(x));, and it goes onto the closing brace line.
						var bodyIndex = _g1083._g1094(line, body, index + 2);
						string rest;

						if (bodyIndex + body.Length < line.Length)
							rest = line.Substring(bodyIndex + body.Length);
						else
							rest = "";

						// A ';' is added unless the _g1088 test already finds one.
						if (!_g1083._g1088(body, ';'))
							body += ";";

						// A body that already starts with return is kept as it is. Otherwise
						// return is added only when the body reads as a value rather than a
						// statement.
						if (!Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(body, 0, "return", true, true, true))
						{
							var statement = body.Trim();
							var expression = Copyright_LorriVik_g3641._g3704(statement, -1, _g3639.None).Trim();

							if (expression.Length > 0)
							{
								var expressionLength = expression.Length;

								// The parsed expression is shorter than the statement, so either
								// only the ';' remains or an operator follows the expression.
								if (expressionLength < statement.Length)
								{
									var needsReturn = false;

									// The body is a single expression, and return is added only
									// when _g3930._g148 accepts it.
									if (expression == statement.TrimEnd(';', ' '))
									{
										if (_g3930._g148(expression, out _, out _, out _, false, false))
											needsReturn = true;
									}
									else
									{
										// When the arrow does not follow ')', the lambda has a
										// single bare parameter. If the body begins with that
										// parameter and its next occurrence after the arrow is
										// followed by ')' or ',', the body is the parameter itself
										// and is returned.
										if (Copyright_LorriVik_g3466._g3537(line, index - 1) != ')')
										{
											var parameter = _g3047._g3054(line, index - 1);

											if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, bodyStart, parameter, true, true, true))
											{
												var afterParameter = _g1083._g1094(line, parameter, index) + parameter.Length;
												var nextChar = Copyright_LorriVik_g3466._g3535(line, afterParameter);

												if (nextChar == ')' || nextChar == ',')
													needsReturn = true;
											}
										}

										if (!needsReturn)
										{
											// Otherwise the character after the expression
											// decides. == is a comparison and is returned, while a
											// lone = is an assignment and is not. &, *, +, -, /, ^
											// and | are returned unless followed by '=' (a
											// compound assignment). !, <, > and ~ are returned,
											// and any other character adds no return. Example: x
											// -> x + 1 gets return x + 1; while x -> total += x
											// stays a statement.
											var operatorChar = Copyright_LorriVik_g3466._g3535(statement, expressionLength);

											switch (operatorChar)
											{
												case '=':
												{
													var operatorIndex = statement.IndexOf(operatorChar, expressionLength);

													if (Copyright_LorriVik_g3466._g3535(statement, operatorIndex + 1) == '=')
														needsReturn = true;

													break;
												}

												case '&':
												case '*':
												case '+':
												case '-':
												case '/':
												case '^':
												case '|':
												{
													var operatorIndex = statement.IndexOf(operatorChar, expressionLength);

													if (Copyright_LorriVik_g3466._g3535(statement, operatorIndex + 1) == '=')
													{
														needsReturn = false;
													}
													else
													{
														needsReturn = true;
													}

													break;
												}

												case '!':
												case '<':
												case '>':
												case '~':
												{
													needsReturn = true;

													break;
												}
											}
										}
									}

									if (needsReturn)
										body = "return " + body.TrimStart();
								}
							}
						}

						// Same layout as the multi-line case: the line is cut after the arrow, and
						// the three inserts at lineIndex + 1 run in reverse order. Example: f(x ->
						// g(x)); becomes f(x -> followed by lines holding {, the body and }));.
						line = line.Substring(0, bodyStart);

						var indent = Copyright_LorriVik_g3466.Copyright_LorriVik_g3491;

						if (rest.Trim().Length > 0)
							lines.Insert(lineIndex + 1, indent + "}" + rest.TrimStart());
						else
							lines.Insert(lineIndex + 1, indent + "};");

						lines.Insert(lineIndex + 1, indent + _g4208._g4220 + body.TrimStart());
						lines.Insert(lineIndex + 1, indent + "{");
					}
				}
			}
		}
	}

	/// <summary>
	/// Splits a declaration of several names into one declaration per line. The type prefix is the
	/// first piece up to its variable name, which is looked for before any '=', and it is repeated
	/// in front of every later piece. Example: for int a = 1, b the line becomes int a = 1; and a
	/// new line of int followed by the b piece comes after it.
	/// </summary>
	public static void _g1305(ref string line, ref int lineIndex, List<string> lines)
	{
		var declarations = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(line, ',', false);

		if (declarations.Length > 1)
		{
			string typePrefix;
			var equalsIndex = declarations[0].IndexOf('=');

			if (equalsIndex > -1)
			{
				var name = _g3047._g3054(declarations[0].Substring(0, equalsIndex), -1);
				var nameIndex = _g1083.Copyright_LorriVik_g1096(declarations[0], name, equalsIndex);

				typePrefix = declarations[0].Substring(0, nameIndex);
			}
			else
			{
				var name = _g3047._g3054(declarations[0], -1);
				var nameIndex = _g1083.Copyright_LorriVik_g1096(declarations[0], name);

				typePrefix = declarations[0].Substring(0, nameIndex);
			}

			// The first piece always gets ';' appended; later pieces get one only when the ';'
			// test finds none.
			line = declarations[0] + ";";

			for (var i = 1; i < declarations.Length; i++)
			{
				var declaration = typePrefix + declarations[i];

				if (!_g1083._g1088(declaration, ';'))
					declaration += ";";

				// Pre-increment keeps each insertion directly after the previous one and leaves
				// lineIndex on the last inserted line, so the caller continues after them.
				lineIndex++;
				lines.Insert(lineIndex, declaration);
			}
		}
	}

	/// <summary>
	/// Wraps a case section in braces when it declares variables, since C++ rejects a jump to a
	/// later case label that bypasses an initialized declaration. The next line index comes from
	/// _g3694 in C# mode or _g3692 in Java mode; with neither mode nothing happens. When that line
	/// is not already {, and FindCaseBlockEnd reports both a declaration and an end line, } goes in
	/// at the end line and { after insertIndex.
	/// </summary>
	public static void Copyright_LorriVik_g1306(string line, List<string> lines, int lineIndex, ref int insertIndex)
	{
		int nextIndex;

		if (App._g22)
			nextIndex = Copyright_LorriVik_g3641._g3694(lines, lineIndex + 1, true);
		else if (App._g17)
			nextIndex = Copyright_LorriVik_g3641._g3692(lines, lineIndex + 1);
		else
			return;

		if (nextIndex > -1)
		{
			var nextLine = lines[nextIndex].Trim();
			Copyright_LorriVik_g321._g330(ref nextLine, out _);

			int endIndex;

			if (nextLine != "{" && FindCaseBlockEnd(lines, lineIndex, out endIndex) && endIndex > -1)
			{
				var indent = Copyright_LorriVik_g3466._g3488(line);

				// The closing brace is inserted first so the later insert near insertIndex does
				// not shift endIndex. insertIndex is then advanced and used, so it ends on the new
				// {.
				lines.Insert(endIndex, indent + "}");

				insertIndex++;
				lines.Insert(insertIndex, indent + "{");
			}
		}
	}

	/// <summary>
	/// Scans the lines after a case label with a brace tracker started at depth 1. The section ends
	/// at the line that closes the tracked block or at the next case or default at depth 1, and
	/// endIndex is set to that line. The result is true only if a declaration was seen at depth 1
	/// on the way, by _g3712 in C# mode or _g3710 in Java mode. If no end is found, endIndex stays
	/// -1 and the declaration flag is still returned.
	/// </summary>
	private static bool FindCaseBlockEnd(List<string> lines, int lineIndex, out int endIndex)
	{
		endIndex = -1;

		var hasDeclaration = false;
		var braceTracker = new _g402(1);

		for (var i = lineIndex + 1; i < lines.Count; i++)
		{
			var line = lines[i].Trim();

			// Empty lines and lines passing the marker test are skipped before the tracker sees
			// them.
			if (line.Length == 0 || _g1083._g1089(line, Copyright_LorriVik_g321._g324))
				continue;

			Copyright_LorriVik_g321._g330(ref line, out _);

			// When the tracker call returns true with its out flag set, this line closes the block
			// and ends the section.
			if (braceTracker.Copyright_LorriVik_g406(line, out var closed))
			{
				if (closed)
				{
					endIndex = i;

					return hasDeclaration;
				}
			}
			else if (braceTracker._g405 == 1)
			{
				// Case labels, default and declarations count only at depth 1, so those inside
				// nested blocks are ignored.
				if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, 0, "case", false, false, true))
				{
					endIndex = i;

					return hasDeclaration;
				}

				if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, 0, "default", false, false, true))
				{
					endIndex = i;

					return hasDeclaration;
				}

				if (App._g22)
				{
					if (Copyright_LorriVik_g3641._g3712(line, out _))
						hasDeclaration = true;
				}
				else if (App._g17)
				{
					if (Copyright_LorriVik_g3641._g3710(line))
						hasDeclaration = true;
				}
			}
		}

		return hasDeclaration;
	}

	/// <summary>
	/// Writes entries for the variables from the last to the first, skipping those with no _g4612
	/// object. The name is _g4587 when it is non-empty, otherwise the variable's other name field.
	/// With includeAll every entry is written with the given indent. Otherwise only variables whose
	/// line value is at or after lineIndex are written, with no indent and passing flag, and the
	/// rest get the other call on _g4612 instead.
	/// </summary>
	public static void _g1308(List<_g4608> variables, int lineIndex, StringBuilder output, bool includeAll, string indent, bool flag)
	{
		var written = false;

		for (var i = variables.Count - 1; i >= 0; i--)
		{
			if (variables[i]._g4612 == null)
				continue;

			string name;

			if (variables[i]._g4587.Length > 0)
				name = variables[i]._g4587;
			else
				name = variables[i].Copyright_LorriVik_g861;

			if (includeAll)
				variables[i]._g4612._g552(output, name, variables[i]._g4585._g3922, ref written, includeAll, indent, false, lineIndex);
			else if (variables[i].Copyright_LorriVik_g1081 >= lineIndex)
				variables[i]._g4612._g552(output, name, variables[i]._g4585._g3922, ref written, false, "", flag, lineIndex);
			else
				variables[i]._g4612.Copyright_LorriVik_g551();
		}
	}

	/// <summary>
	/// Builds delete statements for the current class's fields, or returns null when the map is
	/// empty or has no entry for the current class. Fields are skipped when _g463 is set, when they
	/// are named this or base, or when their list is non-empty. Array fields get delete[] name;
	/// unless option _g1453 is on, and other fields get delete name; only when _g1337 gives their
	/// type a non-empty pointer suffix. Example: an array field buffer gives delete[] buffer;.
	/// </summary>
	public static List<string> _g1309(Dictionary<string, List<_g4608>> fieldsByClass)
	{
		if (fieldsByClass.Count == 0)
			return null;

		var className = _g4548._g4317.Copyright_LorriVik_g3426;

		if (fieldsByClass.ContainsKey(className))
		{
			var deletions = new List<string>();

			foreach (var field in fieldsByClass[className])
			{
				if (field._g463 || field.Copyright_LorriVik_g861 == "this" || field.Copyright_LorriVik_g861 == "base" ||
					field.Copyright_LorriVik_g1061.Count > 0)
					continue;

				if (field._g4585._g3922)
				{
					if (!Options._g1402._g1453)
					{
						if (field._g4587.Length > 0)
							deletions.Add("delete[] " + field._g4587 + ";");
						else
							deletions.Add("delete[] " + field.Copyright_LorriVik_g861 + ";");
					}
				}
				else if (_g1337(field._g4585.Copyright_LorriVik_g391, false).Length > 0)
				{
					if (field._g4587.Length > 0)
						deletions.Add("delete " + field._g4587 + ";");
					else
						deletions.Add("delete " + field.Copyright_LorriVik_g861 + ";");
				}
			}

			return deletions;
		}

		return null;
	}

	/// <summary>
	/// Puts a space on each side of a single '&amp;' and leaves &amp;&amp; and &amp;= alone.
	/// Example: a&amp;b becomes a &amp; b. The space after is inserted first, so index still points
	/// at '&amp;' for the check before it; the next search then finds the same '&amp;' one place
	/// later, already spaced, and changes nothing. The loop condition is &gt; 0, so a hit at
	/// position 0 ends the loop.
	/// </summary>
	public static void _g1310(ref string line)
	{
		var index = -1;

		while ((index = Copyright_LorriVik_g3466._g3519(line, '&', index + 1)) > 0)
		{
			if (index + 1 < line.Length)
			{
				// For &&, index moves onto the second '&' so the next search starts after the
				// pair.
				if (line[index + 1] == '&')
				{
					index++;

					continue;
				}

				if (line[index + 1] == '=')
					continue;
			}

			if (index + 1 < line.Length && line[index + 1] != ' ')
				line = line.Insert(index + 1, " ");

			if (line[index - 1] != ' ')
				line = line.Insert(index, " ");
		}
	}

	/// <summary>
	/// Same spacing rule for '*', except before '=' (a compound assignment) and, in Java mode,
	/// before ';', as at the end of a wildcard import such as java.util.*;.
	/// </summary>
	public static void Copyright_LorriVik_g1311(ref string line)
	{
		var index = -1;

		while ((index = Copyright_LorriVik_g3466._g3519(line, '*', index + 1)) > 0)
		{
			if (index + 1 < line.Length && (line[index + 1] == '=' || (App._g17 && line[index + 1] == ';')))
				continue;

			if (index + 1 < line.Length && line[index + 1] != ' ')
				line = line.Insert(index + 1, " ");

			if (line[index - 1] != ' ')
				line = line.Insert(index, " ");
		}
	}

	/// <summary>
	/// True when option _g1435 is on and the mode in which _g1373 wraps pointers in std::shared_ptr
	/// is off; _g1313 writes destructors only then.
	/// </summary>
	public static bool _g1312 => Options._g1402._g1435 && !Options._g1402._g1463;

	/// <summary>
	/// Writes a virtual destructor that deletes the owned fields, at most once per class. It acts
	/// only when the current class has a name, _g1312 is true and _g1323 shows no destructor yet,
	/// and only if the delete list read from the other object's _g1309 is non-empty. A public:
	/// label is written first when the current access differs, and currentAccess is updated.
	/// Returns true after recording the class through _g1322.
	/// </summary>
	public static bool _g1313(StringBuilder output, ref string currentAccess, string indent)
	{
		if (_g4548._g4317._g3417().Length > 0 && _g1312 && !_g1323)
		{
			var deletions = _g4670._g4317._g1309;

			if (deletions != null && deletions.Count > 0)
			{
				var access = "public";

				if (currentAccess != access)
				{
					var accessLine = indent + access + ":";
					accessLine = Copyright_LorriVik_g3466._g3549(accessLine, _g4208._g4220.Length);

					output.Append("\r\n" + accessLine);
					currentAccess = access;
				}

				var className = _g4548._g4317._g3417();

				// A short name from _g3060 is used when one is available, otherwise the full class
				// name. This gives for example virtual ~Widget(), then the braces with one
				// indented line per delete statement.
				if (_g3060.Copyright_LorriVik_g3101(className, out var shortName))
				{
					output.Append("\r\n" + indent + "virtual ~" + shortName + "()\r\n" + indent + "{");
				}
				else
				{
					output.Append("\r\n" + indent + "virtual ~" + className + "()\r\n" + indent + "{");
				}

				foreach (var deletion in deletions)
					output.Append("\r\n" + indent + _g4208._g4220 + deletion);

				output.Append("\r\n" + indent + "}\r\n");

				_g1322();

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Adds the name to the current class's list, creating the list on first use.
	/// </summary>
	public static void _g1314(string name)
	{
		var className = _g4548._g4317.Copyright_LorriVik_g3426;

		if (!ClassNameEntries.ContainsKey(className))
			ClassNameEntries.Add(className, new List<string>());

		ClassNameEntries[className].Add(name);
	}

	public static bool _g1315(string name)
	{
		var className = _g4548._g4317.Copyright_LorriVik_g3426;

		if (ClassNameEntries.ContainsKey(className) && ClassNameEntries[className].Contains(name))
			return true;

		return false;
	}

	/// <summary>
	/// Returns the only name registered for the current class. With none, or with more than one, it
	/// returns the empty string.
	/// </summary>
	public static string Copyright_LorriVik_g1316
	{
		get
		{
			var className = _g4548._g4317.Copyright_LorriVik_g3426;

			if (ClassNameEntries.ContainsKey(className) && ClassNameEntries[className].Count == 1)
				return ClassNameEntries[className][0];

			return "";
		}
	}

	public static void _g1317()
	{
		QualifierNames.Clear();
	}

	/// <summary>
	/// This is a list, so a repeated name is stored again; _g1319 only tests membership, so the
	/// repeat does not change its answer.
	/// </summary>
	public static void _g1318(string name)
	{
		QualifierNames.Add(name);
	}

	public static bool _g1319(string name)
	{
		return QualifierNames.Contains(name);
	}

	/// <summary>
	/// True when the character before index is '=' and the name that _g3047._g3054 reads ending
	/// just before that '=' is a registered qualifier name.
	/// </summary>
	public static bool _g1320(string line, int index)
	{
		if (Copyright_LorriVik_g3466._g3537(line, index - 1) == '=')
		{
			var equalsIndex = line.LastIndexOf('=', index - 1);
			var name = _g3047._g3054(line, equalsIndex - 1);

			if (name.Length > 0 && _g1319(name))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Returns true for a type accepted by _g3930._g3999, for bool and wchar_t, for the two
	/// placeholder char types, and for types the other helper's _g133 accepts.
	/// </summary>
	public static bool Copyright_LorriVik_g1321(string type)
	{
		if (_g3930._g3999(type))
			return true;

		if (type == "bool")
			return true;

		if (type == "wchar_t")
			return true;

		if (type == "DorbevoCoreTempSignedChar" || type == "DorbevoCoreTempUnsignedChar")
			return true;

		if (Copyright_LorriVik_g1761._g133(type))
			return true;

		return false;
	}

	/// <summary>
	/// Records the current class as having its destructor written; _g1349 reads the same record
	/// through _g1323.
	/// </summary>
	public static void _g1322()
	{
		var className = _g4548._g4317.Copyright_LorriVik_g3426;

		if (!ClassesWithDestructor.Contains(className))
			ClassesWithDestructor.Add(className);
	}

	public static bool _g1323 => ClassesWithDestructor.Contains(_g4548._g4317.Copyright_LorriVik_g3426);

	/// <summary>
	/// Strips modifiers the C++ declaration is written without: override and final after the
	/// signature, new in C# mode, and virtual and static before it. The leading or trailing space
	/// in each pattern decides which side of the word is removed with it.
	/// </summary>
	public static void _g1324(ref string line)
	{
		line = Copyright_LorriVik_g3466._g3514(line, " override", "", false, true);
		line = Copyright_LorriVik_g3466._g3514(line, " final", "", false, true);

		if (App._g22)
			line = Copyright_LorriVik_g3466._g3514(line, " new", "", false, true);

		line = Copyright_LorriVik_g3466._g3514(line, "virtual ", "", false, true);
		line = Copyright_LorriVik_g3466._g3514(line, "static ", "", false, true);
	}

	/// <summary>
	/// Reports a task message asking for a new name when _g3119._g3143 accepts the name, which the
	/// message calls a C++ keyword; the name is not changed here.
	/// </summary>
	public static void _g1325(string name)
	{
		if (_g3119._g3143(name))
			_g3238.Copyright_LorriVik_g3261(_g3237.Task, name + " is a keyword in C++. Change the name:");
	}

	/// <summary>
	/// Tells whether a method line overrides one of the universal object methods. In C# that is
	/// Equals with exactly one parameter, or ToString or GetHashCode with none; in Java it is
	/// equals with one parameter, or toString, hashCode or clone with none. Parameters are read
	/// from the first '(' on the line. Example: bool Equals(object other) gives true, and Equals(a,
	/// b) gives false.
	/// </summary>
	public static bool Copyright_LorriVik_g1326(string line, string methodName)
	{
		if (App._g22)
		{
			if (methodName == "Equals" || methodName == "ToString" || methodName == "GetHashCode")
			{
				var openParen = line.IndexOf('(');
				var parameters = _g410.Copyright_LorriVik_g416(line, openParen);

				if (methodName == "Equals")
				{
					if (parameters.Length > 0 && Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(parameters, ',', false).Length == 1)
						return true;
				}
				else if (parameters.Length == 0)
				{
					return true;
				}
			}
		}
		else if (App._g17)
		{
			if (methodName == "equals" || methodName == "toString" || methodName == "hashCode" || methodName == "clone")
			{
				var openParen = line.IndexOf('(');
				var parameters = _g410.Copyright_LorriVik_g416(line, openParen);

				if (methodName == "equals")
				{
					if (parameters.Length > 0 && Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(parameters, ',', false).Length == 1)
						return true;
				}
				else if (parameters.Length == 0)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Rewrites indexer access on this as an explicit operator call, so x = this[i + 1]; becomes x
	/// = this-&gt;operator[](i + 1);. Only the span from '[' to the matching ']' is replaced, so
	/// this stays in place. An unmatched '[' ends the method.
	/// </summary>
	public static void _g1327(ref string line)
	{
		var index = -1;

		while ((index = Copyright_LorriVik_g3466._g3519(line, "this[", index + 1, false, true)) > -1)
		{
			if (App._g58)
				return;

			var openBracket = line.IndexOf('[', index);
			var closeBracket = _g410._g418(line, openBracket);

			if (closeBracket == -1)
				return;

			var argument = _g410.Copyright_LorriVik_g416(line, openBracket, closeBracket);

			line = _g1083._g1085(line, openBracket, 1 + closeBracket - openBracket, "->operator[](" + argument + ")");
		}
	}

	/// <summary>
	/// After the indexer rewrite, every base. , base-&gt; and bare base becomes the base class name
	/// with '.' turned into '::'.
	/// </summary>
	public static void _g1328(ref string line)
	{
		var index = -1;

		while ((index = Copyright_LorriVik_g3466._g3519(line, "base[", index + 1, false, true)) > -1)
		{
			if (App._g58)
				return;

			var openBracket = line.IndexOf('[', index);
			var closeBracket = _g410._g418(line, openBracket);

			if (closeBracket == -1)
				return;

			var argument = _g410.Copyright_LorriVik_g416(line, openBracket, closeBracket);

			// "base[i]" becomes "base::operator[](i)", and the general "base" replacement below
			// then puts in the base class qualifier.
			line = _g1083._g1085(line, index, 1 + closeBracket - index, "base::operator[](" + argument + ")");
		}

		// The base class text goes through the by-ref helper call before its dots are turned into
		// '::'. Without a base class, the Microsoft C++ keyword __super is used instead.
		var baseClass = _g4548._g4317._g1045;

		string baseName;

		if (baseClass.Length > 0)
		{
			Copyright_LorriVik_g4386.Copyright_LorriVik_g4406(ref baseClass);
			baseName = baseClass.Replace(".", "::");
		}
		else
		{
			baseName = "__super";
		}

		// The dotted and arrow forms are replaced before bare base; replacing bare base first
		// would leave Name. and Name->, which these patterns no longer match.
		line = Copyright_LorriVik_g3466._g3514(line, "base.", baseName + "::", true, true);
		line = Copyright_LorriVik_g3466._g3514(line, "base->", baseName + "::", true, true);
		line = Copyright_LorriVik_g3466._g3514(line, "base", baseName, true, true);
	}

	/// <summary>
	/// The mapping's constructor takes the values in a different order from this method's
	/// parameters: value3, value4 and value5 first, then value1 and value2.
	/// </summary>
	public static void _g1329(string value1, string value2, string value3, string value4, string value5, bool flag, List<string> items)
	{
		TypeMappings.Add(new _g553(value3, value4, value5, value1, value2, flag, items));
	}

	/// <summary>
	/// Wraps content in an include guard built from the option prefix, the file name before its
	/// first '.' in upper case, and the option suffix. Example: for widget.ui.h the name part is
	/// WIDGET; a file name without '.' is used whole.
	/// </summary>
	public static string _g1330(string content, string fileName)
	{
		var dotIndex = fileName.IndexOf('.');

		string baseName;

		if (dotIndex == -1)
			baseName = fileName;
		else
			baseName = fileName.Substring(0, dotIndex);

		var guard = Options._g1402._g1449 + baseName.ToUpper() + Options._g1402.Copyright_LorriVik_g1451;

		return "#ifndef " + guard + "\r\n#define " + guard + "\r\n\r\n" + content + "\r\n\r\n#endif\t//#ifndef " + guard + "\r\n";
	}

	/// <summary>
	/// Adds .0 to whole-number float literals with an F suffix, trying each digit 0 to 9 followed
	/// by F. The number is read back from the text before the F. It is changed only when it is not
	/// hex and has no '.', does not start the line, is not preceded by '_', and either begins with
	/// a sign or is preceded by a character that _g3047._g3050 rejects. Example: x = 5F; becomes x
	/// = 5.0F;, while 2.5F and 0x1F stay as they are.
	/// </summary>
	public static void Copyright_LorriVik_g1331(ref string line)
	{
		for (var digit = 0; digit <= 9; digit++)
		{
			var suffix = digit + "F";
			var index = -1;

			while ((index = Copyright_LorriVik_g3466._g3519(line, suffix, index + 1, true, false)) > -1)
			{
				if (App._g58)
					return;

				// suffixIndex is the position of the F, which is where .0 is inserted.
				var suffixIndex = index + 1;

				var prefix = line.Substring(0, suffixIndex);

				var number = _g3313._g3383(prefix);
				var numberStart = suffixIndex - number.Length;

				if (numberStart > 0 && line[numberStart - 1] != '_')
				{
					if (line[numberStart] == '-' || line[numberStart] == '+' || !_g3047._g3050(line[numberStart - 1]))
					{
						if (!(_g1083._g1089(number, "0x") || _g1083._g1089(number, "0X")) && number.IndexOf('.') == -1)
							line = line.Insert(suffixIndex, ".0");
					}
				}
			}
		}
	}

	/// <summary>
	/// Same pass as the F one above, but for the D suffix: x = 3D; becomes x = 3.0D;.
	/// </summary>
	public static void _g1332(ref string line)
	{
		for (var digit = 0; digit <= 9; digit++)
		{
			var suffix = digit + "D";
			var index = -1;

			while ((index = Copyright_LorriVik_g3466._g3519(line, suffix, index + 1, true, false)) > -1)
			{
				if (App._g58)
					return;

				var suffixIndex = index + 1;

				var prefix = line.Substring(0, suffixIndex);

				var number = _g3313._g3383(prefix);
				var numberStart = suffixIndex - number.Length;

				if (numberStart > 0 && line[numberStart - 1] != '_')
				{
					if (line[numberStart] == '-' || line[numberStart] == '+' || !_g3047._g3050(line[numberStart - 1]))
					{
						if (!(_g1083._g1089(number, "0x") || _g1083._g1089(number, "0X")) && number.IndexOf('.') == -1)
							line = line.Insert(suffixIndex, ".0");
					}
				}
			}
		}
	}

	/// <summary>
	/// Asks each mapping in insertion order and returns the first result whose found flag is set.
	/// With no match, the fallback lookup is used only when useFallback is true; otherwise found is
	/// false and the result is empty.
	/// </summary>
	public static string _g567(string name, bool useFallback, out bool found)
	{
		foreach (var mapping in TypeMappings)
		{
			var result = mapping._g567(name, out found);

			if (found)
				return result;
		}

		if (useFallback)
			return Copyright_LorriVik_g1786._g1793(name, out found);

		found = false;

		return "";
	}

	/// <summary>
	/// Qualifies a type name at the start of a declaration. Lines starting with void or array&lt;
	/// are skipped, as are names _g3930._g4002 accepts and any line met while there is no current
	/// class. The qualifier comes from the mappings without fallback, and it must equal the current
	/// class key or be a dotted prefix of it. The current namespace prefix is then dropped and dots
	/// become ::; the line changes only if the result is longer than the name.
	/// </summary>
	public static void _g1333(ref string line)
	{
		if (!Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, 0, "void ", true, true, true) && !Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, 0, "array<", true, true, true))
		{
			var typeName = _g3047._g3057(line.TrimStart(), 0);

			if (typeName.Length > 0 && !_g3930._g4002(typeName) && _g4548._g4317.Copyright_LorriVik_g3426.Length > 0)
			{
				var qualifier = _g567(typeName, false, out var found);

				if (found && qualifier.Length > 0)
				{
					if (_g4548._g4317.Copyright_LorriVik_g3426 == qualifier || _g1083._g1089(_g4548._g4317.Copyright_LorriVik_g3426, qualifier + "."))
					{
						var shortName = Copyright_LorriVik_g3641._g3688(typeName);

						if (shortName.Length > 0)
						{
							var fullName = qualifier + "." + shortName;
							var namespaceName = _g4548._g4317._g3423;

							if (_g1083._g1089(fullName, namespaceName + "."))
								fullName = fullName.Substring(namespaceName.Length + 1);

							if (fullName.Length > typeName.Length)
								line = Copyright_LorriVik_g3466._g3514(line, typeName, fullName.Replace(".", "::"), false, true);
						}
					}
				}
			}
		}
	}

	private static bool IsArrowMember(string name)
	{
		return ArrowMemberNames.Contains(name);
	}

	/// <summary>
	/// True when the word new appears before any '=' and before any ':' on the line, or when those
	/// are absent. Example: new Foo(); gives true, and x = new Foo(); gives false.
	/// </summary>
	public static bool _g1335(string line)
	{
		var newIndex = Copyright_LorriVik_g3466._g3520(line, "new", 0, true);

		if (newIndex > -1)
		{
			var equalsIndex = line.IndexOf('=');
			var colonIndex = line.IndexOf(':');

			if ((equalsIndex == -1 || newIndex < equalsIndex) && (colonIndex == -1 || newIndex < colonIndex))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Places the space around the pointer text according to option _g1455: a trailing space when
	/// it is on, a leading space otherwise.
	/// </summary>
	public static string Copyright_LorriVik_g1336(string pointer)
	{
		return Options._g1402._g1455 ? pointer + " " : " " + pointer;
	}

	/// <summary>
	/// Returns the declarator suffix for a type. Generic arguments are dropped first, so
	/// List&lt;int&gt; is judged as List. For a by-reference use the result is &amp; when the first
	/// type check accepts the type, and *&amp; otherwise. Otherwise void, auto, var and types
	/// accepted by either type check need no suffix, and every other type gets *.
	/// </summary>
	public static string _g1337(string type, bool byReference)
	{
		if (_g1083._g1088(type, '>'))
		{
			var openAngle = _g410._g423(type, type.Length - 1);

			if (openAngle > -1)
				type = type.Substring(0, openAngle).TrimEnd();
		}

		if (byReference)
		{
			if (Copyright_LorriVik_g4721.Copyright_LorriVik_g4726(type))
				return "&";

			return "*&";
		}

		if (type == "void")
			return "";

		if (type == "auto")
			return "";

		if (Copyright_LorriVik_g4721.Copyright_LorriVik_g4726(type))
			return "";

		if (Copyright_LorriVik_g4721._g243(type, -1))
			return "";

		if (type == "var")
			return "";

		return "*";
	}

	/// <summary>
	/// Returns the first access word found, tried in the order public, private, protected, so a
	/// line containing both public and private reports public. Returns empty when none is found.
	/// </summary>
	public static string _g1338(string line)
	{
		var access = "public";

		if (Copyright_LorriVik_g3466._g3520(line, access, 0, true) > -1)
			return access;

		access = "private";

		if (Copyright_LorriVik_g3466._g3520(line, access, 0, true) > -1)
			return access;

		access = "protected";

		if (Copyright_LorriVik_g3466._g3520(line, access, 0, true) > -1)
			return access;

		return "";
	}

	public static bool _g1339(string line)
	{
		if (line.Trim() == "public:")
			return true;

		if (line.Trim() == "private:")
			return true;

		if (line.Trim() == "protected:")
			return true;

		return false;
	}

	/// <summary>
	/// Dereferences this wherever it is followed by a character other than '.' or '-', so return
	/// this; becomes return *this;. A this that ends the line is left alone. After each insert,
	/// index moves onto the shifted this, so the next search starts past it.
	/// </summary>
	public static void _g1340(ref string line)
	{
		var index = -1;

		while ((index = Copyright_LorriVik_g3466._g3520(line, "this", index + 1, true)) > -1)
		{
			if (App._g58)
				return;

			if (index + "this".Length < line.Length && line[index + "this".Length] != '.' && line[index + "this".Length] != '-')
			{
				line = line.Insert(index, "*");

				index++;
			}
		}
	}

	/// <summary>
	/// Builds the array&lt;...&gt; form of an array type. Generic arguments on type are dropped and
	/// passed in separately, and dots become ::. With no bracket group the result is empty. With
	/// one group, Java mode always writes array&lt;T&gt;, while C# mode counts the comma-separated
	/// parts inside the group as the rank, giving array&lt;T&gt; for [] and array&lt;T, 2&gt; for
	/// [,].
	/// </summary>
	public static string Copyright_LorriVik_g1341(string type, string dimensions, string genericArguments, string pointer)
	{
		if (_g1083._g1088(type, '>'))
		{
			var openAngle = _g410._g423(type, type.Length - 1);

			if (openAngle > -1)
				type = type.Substring(0, openAngle).TrimEnd();
		}

		var bracketCount = _g410._g430(dimensions, _g408.Square);

		if (bracketCount == 0)
			return "";

		if (bracketCount == 1)
		{
			if (App._g17)
				return "array<" + type.Replace(".", "::") + genericArguments + pointer + ">";

			var rank = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(dimensions.Replace("[", ""), ',', false).Length;

			if (rank == 1)
				return "array<" + type.Replace(".", "::") + genericArguments + pointer + ">";

			return "array<" + type.Replace(".", "::") + genericArguments + pointer + ", " + rank + ">";
		}

		var brackets = _g410.Copyright_LorriVik_g431(dimensions, _g408.Square);
		var opening = "";
		var closing = "";

		// With several groups, level 1 reads the last bracket group and writes the innermost
		// closing. Each later level puts '*' before its own closing, and a rank when it is above
		// 1. Example: two [] groups give array<array<T>*>.
		for (var level = 1; level <= bracketCount; level++)
		{
			opening += "array<";

			if (level > 1)
				closing += "*";

			var rank = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(brackets[bracketCount - level].Replace("[", ""), ',', false).Length;

			if (rank > 1)
				closing = closing + ", " + rank;

			closing += ">";
		}

		return opening + type.Replace(".", "::") + genericArguments + pointer + closing;
	}

	/// <summary>
	/// Decides for every '.' on the line whether it stays, becomes '::' or becomes '-&gt;'. Rules
	/// are tried in order and the first that applies wins: fixed targets and type names, then a
	/// field or method lookup on target.member, then type inference, then name-based fallbacks.
	/// Each rewrite replaces only the '.' itself.
	/// </summary>
	public static void _g1342(ref string line)
	{
		var index = -1;

		while ((index = Copyright_LorriVik_g3466._g3519(line, '.', index + 1)) > -1)
		{
			if (App._g58)
				return;

			// A '.' at position 0 has nothing before it to resolve.
			if (index == 0)
				continue;

			// A '.' right after '>' follows a generic type, as in List<int>.Enumerator, and
			// becomes ::.
			if (index > 0 && line[index - 1] == '>')
			{
				line = _g1083.Copyright_LorriVik_g1086(line, index, "::");

				continue;
			}

			// target is the expression that ends before the '.', as read by the parser call.
			var target = Copyright_LorriVik_g3641._g3703(line, index, _g3639.None).Trim();

			if (target.Length == 0)
				continue;

			// For a cast such as (Foo)bar.X, only the part after the closing parenthesis is used,
			// when it starts with a character that _g3047._g3048 accepts.
			if (target[0] == '(')
			{
				var closeParen = _g410._g418(target, 0);

				if (closeParen > -1 && closeParen < target.Length - 1 && _g3047._g3048(Copyright_LorriVik_g3466._g3535(target, closeParen + 1)))
					target = target.Substring(closeParen + 1).TrimStart();
			}

			if (_g3313._g3315(target))
				continue;

			// A constructor call such as new Foo().Bar is judged by the text after new.
			if (_g1083._g1089(target, "new "))
				target = target.Substring("new ".Length);

			// this.x becomes this->x.
			if (target == "this")
			{
				line = _g1083.Copyright_LorriVik_g1086(line, index, "->");

				continue;
			}

			// The _g3119._g3158 name, Microsoft, System and targets starting with System::Windows
			// take ::. A target starting with System::Windows is what the conversion of an earlier
			// '.' in the same chain leaves behind.
			if (target == _g3119._g3158)
			{
				line = _g1083.Copyright_LorriVik_g1086(line, index, "::");

				continue;
			}

			if (target == "Microsoft")
			{
				line = _g1083.Copyright_LorriVik_g1086(line, index, "::");

				continue;
			}

			if (_g1083._g1089(target, "System"))
			{
				if (target == "System" || _g1083._g1089(target, "System::Windows"))
				{
					line = _g1083.Copyright_LorriVik_g1086(line, index, "::");

					continue;
				}
			}

			// Registered qualifier names, plain names that the other object's _g4708 accepts, and
			// targets that _g1544._g1550 accepts keep their '.'.
			if (QualifierNames.Contains(target))
				continue;

			if (_g3047._g3052(target) && _g4670._g4317._g4708(target))
				continue;

			if (_g1544._g1550(target))
				continue;

			// The member after the '.' must be a name for any later rule to apply.
			var member = _g3047.Copyright_LorriVik_g3056(line, index + 1);

			if (member.Length == 0 || !_g3047._g3052(member))
				continue;

			bool unresolved;
			bool ambiguous;

			// Java mode, target accepted by _g133: values and valueOf (the static methods of a
			// Java enum), known target.member pairs, and members that resolve to a method with
			// _g463 set take ::. Any other member under such a target keeps its '.'.
			if (App._g17 && _g4670._g4317._g133(target))
			{
				if (member == "values" || member == "valueOf")
				{
					line = _g1083.Copyright_LorriVik_g1086(line, index, "::");
				}
				else if (_g4670._g4317._g842(target + "." + member))
				{
					line = _g1083.Copyright_LorriVik_g1086(line, index, "::");
				}
				else
				{
					var expression = Copyright_LorriVik_g3641._g3704(line, index, _g3639.None);

					if (expression.Length > 0)
					{
						var method = _g4670._g4317.Copyright_LorriVik_g3636(expression, true, out unresolved, out ambiguous);

						if (method != null && !unresolved && !ambiguous && method._g463)
							line = _g1083.Copyright_LorriVik_g1086(line, index, "::");
					}
				}

				continue;
			}

			var memberName = _g3047.Copyright_LorriVik_g3056(member, 0);
			var isIndexed = false;
			var isCall = false;
			string baseExpression;

			// An indexed target such as items[i] is judged by the expression before its '['. A
			// target ending in ')' counts as a call unless the '(' test holds.
			if (_g1083._g1088(target, ']'))
			{
				var openBracket = _g410._g428(target, target.Length - 1);

				baseExpression = target.Substring(0, openBracket).TrimEnd();
				isIndexed = true;
			}
			else if (_g1083._g1088(target, ')'))
			{
				if (!_g1083._g1087(target, '('))
					isCall = true;

				baseExpression = target;
			}
			else
			{
				// A plain name counts as a type when any of four checks accepts it, and then takes
				// :: unless the other object's _g3612 or _g146 accepts it.
				baseExpression = target;

				var isTypeName = false;

				if (_g580._g600(target))
					isTypeName = true;
				else if (_g4670._g4317._g3570(target))
					isTypeName = true;
				else if (Copyright_LorriVik_g4316._g4317._g124(target, 0) || Copyright_LorriVik_g4316._g4317._g125(target, 0))
					isTypeName = true;
				else if (_g3930._g4005(target) != Copyright_LorriVik_g446.None)
					isTypeName = true;

				if (isTypeName && !_g4670._g4317._g3612(target) && !_g4670._g4317.Copyright_LorriVik_g146(target))
				{
					line = _g1083.Copyright_LorriVik_g1086(line, index, "::");

					continue;
				}
			}

			var lastName = _g3047._g3053(baseExpression, -1);
			var isPointer = true;
			var isStatic = false;
			var typeName = "";
			var isArray = false;
			var returnType = "";
			var found = false;

			// First tries a field named target.member. _g463 or _g1080 marks it static; otherwise
			// the field's flags and type are kept for the decision below.
			var field = _g4670._g4317._g3637(target + "." + memberName, out unresolved, out ambiguous);

			if (field != null && !unresolved && !ambiguous)
			{
				isStatic = field._g463 || field._g1080;
				isPointer = field._g4585._g4647;
				typeName = field._g4585.Copyright_LorriVik_g391;
				isArray = field._g4585._g3922;
				found = true;
				returnType = field._g164;
			}
			else
			{
				// With no field found, a method is looked up instead, with the argument list
				// included when '(' follows the member, so obj.Run(a, b) is looked up as
				// obj.Run(a, b).
				var signature = "";
				var afterMember = index + member.Length + 1;

				if (afterMember < line.Length && Copyright_LorriVik_g3466._g3535(line, afterMember) == '(')
				{
					var openParen = line.IndexOf('(', afterMember);
					var closeParen = _g410._g418(line, openParen);

					if (closeParen > -1)
						signature = member + line.Substring(openParen, 1 + closeParen - openParen);
				}

				if (signature.Length == 0)
					signature = member;

				var method = _g4670._g4317.Copyright_LorriVik_g3636(target + "." + signature, true, out unresolved, out ambiguous);

				if (method != null && !unresolved && !ambiguous)
				{
					isStatic = method._g463;

					if (method._g4585 != null)
					{
						isPointer = method._g4585._g4647;
						typeName = method._g4585.Copyright_LorriVik_g391;
					}

					found = true;
					returnType = method._g164;
				}
			}

			// A resolved member that is static takes ::. A non-static one takes -> unless its
			// return type passes the same type check that gives _g1337 an empty suffix, in which
			// case the '.' stays.
			if (found)
			{
				if (isStatic)
					line = _g1083.Copyright_LorriVik_g1086(line, index, "::");
				else if (!Copyright_LorriVik_g4721.Copyright_LorriVik_g4726(returnType))
					line = _g1083.Copyright_LorriVik_g1086(line, index, "->");

				continue;
			}

			// Targets starting with a parenthesized std::string or std::wstring keep their '.'.
			if (_g1083._g1089(target, "(std::string") || _g1083._g1089(target, "(std::wstring"))
				continue;

			// An element of an Items collection reached through -> takes ->.
			if (_g1083._g1088(target, ']'))
			{
				var openBracket = _g410._g423(target, target.Length - 1);

				if (openBracket > -1 && _g1083.Copyright_LorriVik_g1091(target.Substring(0, openBracket).TrimEnd(), "->Items"))
				{
					line = _g1083.Copyright_LorriVik_g1086(line, index, "->");

					continue;
				}
			}

			// Falls back to the inferred type of the target. With an array rank, or a type that
			// fails the type check, it is treated as a pointer and takes ->. A type accepted by
			// the other helper's _g133 takes :: unless the member is one of the listed object
			// methods, which keep their '.'.
			_g3930._g148(target, out typeName, out _, out var arrayRank, false, false);

			if (typeName.Length > 0)
			{
				isPointer = arrayRank.Length > 0 || !Copyright_LorriVik_g4721.Copyright_LorriVik_g4726(typeName);

				if (isArray && member == "Length")
					line = _g1083.Copyright_LorriVik_g1086(line, index, "->");
				else if (isPointer)
					line = _g1083.Copyright_LorriVik_g1086(line, index, "->");
				else if (Copyright_LorriVik_g1761._g133(typeName) && memberName != "Equals" && memberName != "CompareTo" && memberName != "ToString" && memberName != "GetHashCode" && memberName != "GetType" &&
						 memberName != "GetTypeCode")
					line = _g1083.Copyright_LorriVik_g1086(line, index, "::");

				continue;
			}

			// For a plain target that is neither a call nor indexed, target.member accepted by
			// _g580._g600 takes ::.
			if (!isCall && !isIndexed && _g580._g600(target + "." + memberName))
			{
				line = _g1083.Copyright_LorriVik_g1086(line, index, "::");

				continue;
			}

			// begin and end on a line that mentions ::const_iterator keep their '.'.
			if (line.Contains("::const_iterator") && (memberName == "begin" || memberName == "end"))
				continue;

			// A member followed by '=' is being assigned to and takes ->.
			if (IsFollowedByAssignment(line, index, memberName))
			{
				line = _g1083.Copyright_LorriVik_g1086(line, index, "->");

				continue;
			}

			// For non-indexed targets, name checks on the shared helper decide. A call whose
			// method name passes _g4319 or _g4318, or a plain target whose last name passes _g4323
			// or _g4322, takes ->.
			if (!isIndexed)
			{
				if (isCall)
				{
					var openParen = _g410._g423(target, target.Length - 1);

					if (openParen > -1)
					{
						var methodName = _g3047._g3053(target.Substring(0, openParen).TrimEnd(), -1);

						if (methodName.Length > 0 && (Copyright_LorriVik_g4316._g4317._g4319(methodName) || Copyright_LorriVik_g4316._g4317._g4318(methodName)))
						{
							line = _g1083.Copyright_LorriVik_g1086(line, index, "->");

							continue;
						}
					}
				}
				else if (Copyright_LorriVik_g4316._g4317._g4323(lastName) || Copyright_LorriVik_g4316._g4317._g4322(lastName))
				{
					line = _g1083.Copyright_LorriVik_g1086(line, index, "->");

					continue;
				}
			}

			// In C# mode, a member on a GetType() call takes ->.
			if (App._g22 && isCall && Copyright_LorriVik_g3466._g3497(target, -1, "GetType()", false, false, true))
			{
				line = _g1083.Copyright_LorriVik_g1086(line, index, "->");

				continue;
			}

			// Names in ArrowMemberNames take ->, except ToString in C# mode, which keeps its '.'.
			if (IsArrowMember(memberName))
			{
				if (!App._g22 || !(memberName == "ToString"))
					line = _g1083.Copyright_LorriVik_g1086(line, index, "->");

				continue;
			}

			// In C# mode, HasValue and GetValueOrDefault keep their '.'.
			if (App._g22 && (memberName == "HasValue" || memberName == "GetValueOrDefault"))
				continue;

			// Last resort: a plain target with no top-level -> that does not directly follow ')'
			// takes ::. Anything left after that keeps its '.'.
			if (!isIndexed && !isCall && !HasArrowAccess(target) && line[index - 1] != ')')
				line = _g1083.Copyright_LorriVik_g1086(line, index, "::");
		}
	}

	/// <summary>
	/// Searches backwards from the end of the expression for -&gt;, and returns true for the first
	/// one that _g410._g429 reports for neither round nor square brackets.
	/// </summary>
	private static bool HasArrowAccess(string expression)
	{
		var index = expression.Length;

		while ((index = Copyright_LorriVik_g3466._g3523(expression, "->", index - 1, true)) > -1)
		{
			if (!_g410._g429(expression, index, _g408.Round) && !_g410._g429(expression, index, _g408.Square))
				return true;
		}

		return false;
	}

	/// <summary>
	/// True when the character found just past the member name is '='. The '.' sits at index, so
	/// index + memberName.Length + 1 is the first position after the name; near the end of the line
	/// the result is false.
	/// </summary>
	private static bool IsFollowedByAssignment(string line, int index, string memberName)
	{
		if (index + 1 >= line.Length)
			return false;

		if (index + memberName.Length + 1 >= line.Length)
			return false;

		if (Copyright_LorriVik_g3466._g3535(line, index + memberName.Length + 1) == '=')
			return true;

		return false;
	}

	/// <summary>
	/// Builds a C++ constructor initializer list from simple field assignments in the constructor
	/// lines between start and end. Option None disables it. AllInstanceFields takes the field
	/// names from the other object's _g1353 list; any other setting takes them from its _g1352
	/// list. An assignment field = or this.field = is used only when _g1658._g1663 returns 1 for
	/// it. The pieces are joined with commas, and each consumed line is replaced by ignore so it is
	/// not written again.
	/// </summary>
	public static void _g1345(ref string line, List<string> lines, int start, int end, out string initializers)
	{
		initializers = "";

		if (Options._g1402.Copyright_LorriVik_g1421 == Copyright_LorriVik_g1401.None)
			return;

		List<string> fields;

		if (Options._g1402.Copyright_LorriVik_g1421 == Copyright_LorriVik_g1401.AllInstanceFields)
			fields = _g4670._g4317._g1353;
		else
			fields = _g4670._g4317._g1352;

		foreach (var field in fields)
		{
			int assignmentIndex;

			if (Copyright_LorriVik_g3641._g3685(lines, field + " = ", start, end - start, false, true, out assignmentIndex) ||
				Copyright_LorriVik_g3641._g3685(lines, "this." + field + " = ", start, end - start, false, true, out assignmentIndex))
			{
				if (_g1658._g1663(lines, start, assignmentIndex) == 1)
				{
					if (initializers.Length > 0)
						initializers += ", ";

					var assignment = lines[assignmentIndex].Trim();
					Copyright_LorriVik_g321._g330(ref assignment, out var comment);

					var equalsIndex = assignment.IndexOf('=');

					string initializer;

					// An assignment of nullptr becomes field(nullptr) for a pointer or array
					// field, or when the field cannot be found. Otherwise it becomes a
					// default-constructed value such as field(Type<T>()).
					if (assignment.Substring(equalsIndex + 1).TrimStart().TrimEnd(';', ' ') == "nullptr")
					{
						var variable = _g4670._g4317._g3637(field);

						if (variable != null)
						{
							if (variable._g4585._g4647 || variable._g4585._g3922)
								initializer = field + "(nullptr)";
							else
								initializer = field + "(" + variable._g4585.Copyright_LorriVik_g391 + variable._g4585._g880 + "())";
						}
						else
						{
							initializer = field + "(nullptr)";
						}

						initializers += initializer;
					}
					else
					{
						// Other values go through the full converter first, and the text after its
						// '=', minus a trailing ';' and spaces, becomes the argument; for example
						// count = 5; gives count(5).
						var converted = _g4504._g4537(assignment, false, null, false);
						equalsIndex = converted.IndexOf('=');

						var value = converted.Substring(equalsIndex + 1).TrimStart().TrimEnd(';', ' ');

						initializer = field + "(" + value + ")";

						initializers += initializer;
					}

					// A comment split off the assignment is kept as a block comment inside the
					// list.
					if (comment.Length > 0)
						initializers += "/* " + comment.Trim() + " */";

					// A line equal to ignore is treated as consumed by other passes, as _g1304
					// does when it gathers lines.
					lines[assignmentIndex] = "ignore";
				}
			}
		}
	}

	/// <summary>
	/// Converts a declared type into its C++ form. The type is split into base, generic and array
	/// parts. Generic arguments are converted by _g1847._g1853, except after array, dynamic_cast
	/// and static_cast, where they stay as written. A trailing '*' on the base is removed before
	/// the base is mapped. Arrays become their array&lt;...&gt; form plus '*', and a mapped type
	/// ending in '*' is returned as it is. std:: generics are held by value while other generics
	/// get '*', plain types get the suffix from _g1337, and dots become :: throughout.
	/// </summary>
	public static string Copyright_LorriVik_g1346(string type)
	{
		type = type.Trim();
		Copyright_LorriVik_g3641._g3680(type, out var baseType, out var genericPart, out var arrayPart);

		bool isGeneric;
		string genericArguments;

		if (genericPart.Length > 0)
		{
			isGeneric = true;

			if (baseType != "array" && baseType != "dynamic_cast" && baseType != "static_cast")
				genericArguments = _g1847._g1853(genericPart);
			else
				genericArguments = genericPart;
		}
		else
		{
			isGeneric = false;
			genericArguments = "";
		}

		if (_g1083._g1088(baseType, '*'))
			baseType = baseType.TrimEnd('*', ' ');

		var convertedType = Copyright_LorriVik_g4721._g4727(baseType);

		if (arrayPart.Length > 0)
		{
			var pointer = _g1337(convertedType, false);
			var arrayType = Copyright_LorriVik_g1341(convertedType, arrayPart, genericArguments, pointer);

			return arrayType + "*";
		}

		if (_g1083._g1088(convertedType, '*'))
			return convertedType.Replace(".", "::");
		
		if (isGeneric)
		{
			if (_g1083._g1089(convertedType, "std::"))
				return convertedType.Replace(".", "::") + genericArguments;

			return convertedType.Replace(".", "::") + genericArguments + "*";
		}

		return convertedType.Replace(".", "::") + _g1337(convertedType, false);
	}

	/// <summary>
	/// Decides whether a std container declaration can be written as a direct copy of another
	/// variable of the same type; array declarations never qualify. With an initializer, the answer
	/// is true only when the value is a plain name whose inferred type has no array part and equals
	/// type. Without one, the next line is checked for name = value; under the same test, the
	/// assignment then moves into assignment and that line becomes ignore. Example:
	/// std::vector&lt;int&gt; a; followed by a = b; for a b of the same type gives = b;.
	/// </summary>
	public static bool _g1347(string name, string type, string genericArguments, string arrayPart, string initializer, out string assignment, List<string> lines, int lineIndex)
	{
		assignment = "";

		if (arrayPart.Length > 0)
			return false;

		if (_g1500._g1504(type + genericArguments) || (genericArguments.Length > 0 && _g1083._g1089(type, "std::")))
		{
			if (initializer.Length > 0)
			{
				var value = initializer.TrimStart('=', ' ').TrimEnd(';', ' ');

				if (_g3047._g3052(value) && _g3930._g148(value, out var valueType, out _, out var valueArray, true, false))
					return valueArray.Length == 0 && valueType == type;

				return false;
			}
			
			if (lines != null && lineIndex < lines.Count - 1)
			{
				var nextIndex = Copyright_LorriVik_g3641._g3694(lines, lineIndex + 1, true);

				if (nextIndex > -1)
				{
					var nextLine = lines[nextIndex].Trim();

					if (_g1083._g1089(nextLine, name + " = "))
					{
						var equalsIndex = nextLine.IndexOf('=');
						var value = nextLine.Substring(equalsIndex + 1).Trim().TrimEnd(';', ' ');

						if (_g3047._g3052(value) && _g3930._g148(value, out var valueType, out _, out var valueArray, true, false) && valueArray.Length == 0 && valueType == type)
						{
							assignment = " = " + value + ";";

							lines[nextIndex] = "ignore";

							return true;
						}
					}
				}
			}
		}

		return false;
	}

	public static string _g1348(string filePath, string rootFolder)
	{
		var folder = _g1870._g1895(filePath);

		if (folder.Length > rootFolder.Length)
			return folder.Substring(rootFolder.Length).TrimStart('\\').Replace("\\", "/") + "/";

		return "";
	}

	/// <summary>
	/// When the option flag under _g902 is on, the current class already has its destructor, and
	/// the line calls base.Dispose(, the missing base destructor call is reported, the line is
	/// passed through the helper's _g332, and true is returned.
	/// </summary>
	public static bool _g1349(ref string line)
	{
		if (Options._g902.Copyright_LorriVik_g906 && _g1323 && Copyright_LorriVik_g3466._g3519(line, "base.Dispose(", 0, false, true) > -1)
		{
			_g3238.Copyright_LorriVik_g3261(Copyright_LorriVik_g481.NoCallToBaseClassDestructor);

			line = Copyright_LorriVik_g321._g332(line);

			return true;
		}

		return false;
	}

	/// <summary>
	/// Writes an access label for a member line and strips the access word from it. Whether a label
	/// may be written depends on _g3409: at 0 not for the first member, at 1 not for nested
	/// members, and otherwise always. A permitted label is written unless suppress is set, and only
	/// for the first member, a changed access, or when keepCurrent or force is set. The label is
	/// indented one step less than the line. The access word is removed whenever a label is
	/// permitted, even under suppress.
	/// </summary>
	public static void _g1350(ref string line, bool isFirst, bool isNested, bool suppress, bool keepCurrent, bool force, StringBuilder output, ref string currentAccess)
	{
		var access = _g1338(line);

		if (access.Length > 0)
		{
			bool writeAccess;

			if (_g4548._g4317._g3409 == 0)
				writeAccess = !isFirst;
			else if (_g4548._g4317._g3409 == 1)
				writeAccess = !isNested;
			else
				writeAccess = true;

			if (writeAccess)
			{
				if (!suppress)
				{
					if (((isFirst || access != currentAccess) | keepCurrent) | force)
					{
						// After the first member, currentAccess is cleared so the next member's
						// label is written again; with keepCurrent it is left as it was.
						if (isFirst)
							currentAccess = "";
						else if (!keepCurrent)
							currentAccess = access;

						var indent = Copyright_LorriVik_g3466._g3488(line);

						if (indent.Length >= _g4208._g4220.Length)
							indent = indent.Substring(_g4208._g4220.Length);

						output.Append("\r\n" + indent + access + ":");
					}
				}

				line = Copyright_LorriVik_g3466._g3513(line, access + " ", "", false, false, true);
			}
		}
	}

	/// <summary>
	/// Removes prefix from the start of the line and re-indents it by _g3413 levels through _g3545;
	/// with an empty prefix the line is untouched.
	/// </summary>
	public static void Copyright_LorriVik_g1351(ref string line, string prefix)
	{
		if (prefix.Length > 0)
		{
			if (_g1083._g1089(line, prefix))
				line = line.Substring(prefix.Length);

			if (_g4548._g4317._g3413 > 0)
				line = Copyright_LorriVik_g3466._g3545(_g4548._g4317._g3413) + line;
		}
	}

	/// <summary>
	/// Names of the current class's fields that have _g4610 set and _g463 clear; empty when the
	/// class has no entry.
	/// </summary>
	public static List<string> _g1352(Dictionary<string, List<_g4608>> fieldsByClass)
	{
		var names = new List<string>();

		if (fieldsByClass.Count > 0)
		{
			var className = _g4548._g4317.Copyright_LorriVik_g3426;

			if (fieldsByClass.ContainsKey(className))
			{
				var fields = fieldsByClass[className];

				for (var i = 0; i < fields.Count; i++)
				{
					if (fields[i]._g463 || !fields[i]._g4610)
						continue;

					names.Add(fields[i].Copyright_LorriVik_g861);
				}
			}
		}

		return names;
	}

	/// <summary>
	/// Names of all the current class's fields with _g463 clear, whatever their _g4610 value.
	/// </summary>
	public static List<string> _g1353(Dictionary<string, List<_g4608>> fieldsByClass)
	{
		var names = new List<string>();

		if (fieldsByClass.Count > 0)
		{
			var className = _g4548._g4317.Copyright_LorriVik_g3426;

			if (fieldsByClass.ContainsKey(className))
			{
				var fields = fieldsByClass[className];

				for (var i = 0; i < fields.Count; i++)
				{
					if (fields[i]._g463)
						continue;

					names.Add(fields[i].Copyright_LorriVik_g861);
				}
			}
		}

		return names;
	}

	/// <summary>
	/// Wraps a constructor call in parentheses when member access follows it directly, since C++
	/// does not apply member access straight to a new-expression: new Foo(1).Run(); becomes (new
	/// Foo(1)).Run();. Generic types are handled by skipping their &lt;...&gt; first. If the line
	/// ends right after the type, the closing angle or the closing parenthesis, the method stops.
	/// </summary>
	public static void _g1354(ref string line)
	{
		var index = -1;

		while ((index = Copyright_LorriVik_g3466._g3520(line, "new", index + 1, true)) > -1)
		{
			if (App._g58)
				return;

			var afterNew = index + "new".Length;

			if (afterNew == line.Length)
				return;

			var typeName = _g3047._g3057(line, afterNew);

			if (typeName.Length == 0)
				continue;

			var afterType = _g1083._g1094(line, typeName, afterNew) + typeName.Length;

			if (afterType == line.Length)
				return;

			var openParen = -1;

			if (Copyright_LorriVik_g3466._g3535(line, afterType) == '<')
			{
				var openAngle = line.IndexOf('<', afterType);
				var closeAngle = _g410._g440(line, openAngle);

				if (closeAngle == -1 || closeAngle == line.Length - 1)
					return;

				if (Copyright_LorriVik_g3466._g3535(line, closeAngle + 1) == '(')
					openParen = line.IndexOf('(', closeAngle + 1);
			}
			else if (Copyright_LorriVik_g3466._g3535(line, afterType) == '(')
			{
				openParen = line.IndexOf('(', afterType);
			}

			if (openParen <= -1)
				continue;

			var closeParen = _g410._g418(line, openParen);

			if (closeParen == -1 || closeParen == line.Length - 1)
				return;

			if (line[closeParen + 1] == '.')
			{
				// The ')' goes in first, at the higher position, so inserting '(' at index does
				// not move it. index then moves onto new, so the next search skips past it.
				line = line.Insert(closeParen + 1, ")");
				line = line.Insert(index, "(");

				index++;
			}
		}
	}

	/// <summary>
	/// Decides const and reference qualifiers for a parameter of the given type, and force makes
	/// both true. Otherwise, unless skipConst is set, const is set for types _g1500 reports as
	/// const, class types passed by value (byValue with a type that fails the type check), strings
	/// when option _g1429 is on, large types from _g3930._g4008 when the other option is on, and
	/// std types used as input. Reference is set for types _g1500 reports as references, any std
	/// type, class types by value, and the same string and large-type cases; skipConst does not
	/// affect it.
	/// </summary>
	public static void _g1355(string type, bool isString, bool isStdType, bool byValue, bool skipConst, bool isInput, bool force, out bool isConst, out bool isReference)
	{
		if (force)
		{
			isConst = true;
			isReference = true;

			return;
		}

		isConst = false;

		_g1500.Copyright_LorriVik_g1501(type, out var isConstType, out var isReferenceType);

		var isClassByValue = byValue && !Copyright_LorriVik_g4721.Copyright_LorriVik_g4726(type);
		var isLargeType = _g3930._g4008(type);

		if (!skipConst)
		{
			if (isConstType || isClassByValue)
				isConst = true;
			else if (isString && Options._g1402._g1429)
				isConst = true;
			else if (isLargeType && Options._g1402.Copyright_LorriVik_g1431)
				isConst = true;
			else if (isStdType & isInput)
				isConst = true;
		}

		isReference = isReferenceType || isStdType || isClassByValue || (isString && Options._g1402._g1429) || (isLargeType && Options._g1402.Copyright_LorriVik_g1431);
	}

	/// <summary>
	/// Placeholder text for a class without a definition; _g1390 recognises a name qualified with
	/// it.
	/// </summary>
	public static string Copyright_LorriVik_g1356 => "<missing_class_definition>";

	public static void _g1358(ref string line)
	{
		line += InnerClassMarker;
	}

	/// <summary>
	/// Moves a nested class that derives from its enclosing class out of that class, since C++
	/// cannot derive from a class that is still incomplete. When text carries the marker, the
	/// marker is removed. The header before the first ':', minus a trailing final, becomes a
	/// forward declaration on the line. The class lines gathered by _g613 get class qualified as
	/// class Outer:: on their first line, where Outer is the text after ':'; each line is then
	/// outdented one step and appended to the end of lines.
	/// </summary>
	public static void _g1359(ref string line, List<string> lines, int lineIndex, ref string text)
	{
		if (text.Length > 0 && _g1083._g1094(text, InnerClassMarker) > -1)
		{
			text = text.Replace(InnerClassMarker, "");

			var colonIndex = line.IndexOf(':');

			if (colonIndex > -1)
			{
				var outerClass = line.Substring(colonIndex + 1).TrimStart();
				var declaration = line.Substring(0, colonIndex).TrimEnd();

				if (_g1083.Copyright_LorriVik_g1091(declaration, " final"))
					declaration = declaration.Substring(0, declaration.Length - (1 + "final".Length));

				declaration += ";";

				var classLines = new List<string>();

				_g613.Copyright_LorriVik_g626(ref line, lines, lineIndex, classLines);

				line = declaration;

				var firstLine = classLines[0];

				firstLine = Copyright_LorriVik_g3466._g3514(firstLine, "class ", "class " + outerClass + "::", false, true);

				classLines[0] = firstLine;

				for (var i = 0; i < classLines.Count; i++)
				{
					var classLine = classLines[i];

					classLine = Copyright_LorriVik_g3466._g3549(classLine, _g4208._g4220.Length);

					lines.Add(classLine);
				}
			}
		}
	}

	/// <summary>
	/// Rewrites a new-array expression as vector construction. Dimensions ending in [0] give a
	/// nested std::vector of that rank constructed with (0), such as std::vector&lt;int&gt;(0) for
	/// [0]. Otherwise, when the last bracket contents pass the check and no { initializer follows,
	/// each size is collected, with empty Java sizes becoming -1. The span is then replaced by a
	/// call to the helper named through _g1483 with the sizes as arguments, such as (3, 4); the
	/// sizes are registered with _g1483._g1489 and a RectangularVectorInitialization note is
	/// reported. A size of 0 stops the rewrite.
	/// </summary>
	public static void _g1360(ref string line, int start, string dimensions, int dimensionsIndex, int end, string elementType, string genericArguments)
	{
		if (_g1083.Copyright_LorriVik_g1091(dimensions, "[0]"))
		{
			var rank = _g410._g430(dimensions, _g408.Square);

			line = _g1083._g1085(line, start, 1 + end - start, Copyright_LorriVik_g3466._g3543(rank, "std::vector<") + elementType + genericArguments + Copyright_LorriVik_g3466._g3543(rank, ">") + "(0)");

			return;
		}
		
		var openBracket = _g410._g423(line, end);
		var contents = _g410.Copyright_LorriVik_g416(line, openBracket, end);

		if (contents.Length == 0 || Copyright_LorriVik_g3466.Copyright_LorriVik_g3506(contents, ","))
		{
			if (end + 1 != line.Length && Copyright_LorriVik_g3466._g3535(line, end + 1) == '{')
				return;

			var hasZeroSize = false;
			var sizes = new List<string>();

			var bracketIndex = dimensions.IndexOf('[');

			while (bracketIndex > -1)
			{
				if (App._g58)
					return;

				var closeBracket = _g410._g418(dimensions, bracketIndex);

				if (closeBracket > -1)
				{
					var size = _g410.Copyright_LorriVik_g416(dimensions, bracketIndex);

					if (size == "0")
					{
						hasZeroSize = true;

						break;
					}

					if (App._g17 && size.Length == 0)
						size = "-1";

					sizes.Add(size);

					// At the last bracket the walk ends; otherwise the next '[' after the closing
					// one is searched.
					if (closeBracket == dimensions.Length - 1)
					{
						bracketIndex = -1;
					}
					else
					{
						bracketIndex = _g1083._g1094(dimensions, "[", closeBracket);
					}
				}
				else
				{
					bracketIndex = -1;
				}
			}

			if (hasZeroSize)
				return;

			var call = _g1483._g1490 + "::" + _g1483._g1492(elementType) + genericArguments + "(";

			for (var i = 1; i <= sizes.Count; i++)
			{
				if (i > 1)
					call += ", ";

				call += sizes[i - 1];
			}

			call += ")";

			line = _g1083._g1085(line, start, 1 + end - start, call);

			_g1483._g1489(elementType, genericArguments, sizes);
			_g3238.Copyright_LorriVik_g3261(Copyright_LorriVik_g481.RectangularVectorInitialization);
		}
	}

	/// <summary>
	/// Inserts the '*'s that turn an array declarator into pointers. bracketCount counts bracket
	/// groups, and pointerCount adds one more per comma of a multi-rank group. A value type gets
	/// one pointer fewer, so a plain value array such as int[] is left alone. Example: Foo[] gets
	/// one '*', and int[][] gets one '*' with its dimensions trimmed to []. If the trim leaves []
	/// and a { initializer follows, the size is taken from the initializer by _g1368.
	/// </summary>
	public static void Copyright_LorriVik_g1361(ref string line, int start, string dimensions, int dimensionsIndex, int end, string elementType, string genericArguments)
	{
		var isValueType = genericArguments.Length == 0 && Copyright_LorriVik_g4721.Copyright_LorriVik_g4726(elementType);
		var bracketCount = 1 + Copyright_LorriVik_g3466._g3532(dimensions, "][");

		int pointerCount;

		if (isValueType)
			pointerCount = bracketCount - 1 + Copyright_LorriVik_g3466._g3533(dimensions, ',');
		else
			pointerCount = bracketCount + Copyright_LorriVik_g3466._g3533(dimensions, ',');

		if (bracketCount == 1 && isValueType)
			return;

		if (bracketCount > 1)
		{
			var newDimensions = dimensions;

			newDimensions = TrimTrailingEmptyBrackets(newDimensions);

			if (newDimensions != dimensions)
			{
				if (newDimensions == "[]" && end + 1 < line.Length && Copyright_LorriVik_g3466._g3535(line, end + 1) == '{')
				{
					var openBrace = line.IndexOf('{', end + 1);

					newDimensions = _g1368(line, openBrace);
				}

				line = _g1083._g1085(line, dimensionsIndex, dimensions.Length, newDimensions);
			}
		}

		// The stars go at the start of the dimensions, after any replacement, so they precede the
		// remaining brackets.
		line = line.Insert(dimensionsIndex, Copyright_LorriVik_g3466._g3543(pointerCount, "*"));
	}

	/// <summary>
	/// Removes every trailing empty group after the first group: [3][][] becomes [3] and [][]
	/// becomes [], while a single [] is kept.
	/// </summary>
	private static string TrimTrailingEmptyBrackets(string dimensions)
	{
		while (_g1083.Copyright_LorriVik_g1091(dimensions, "][]"))
			dimensions = dimensions.Substring(0, dimensions.Length - "[]".Length);

		return dimensions;
	}

	/// <summary>
	/// True for types the _g3930 check accepts, for bool and wchar_t, and for types _g1500._g1503
	/// accepts.
	/// </summary>
	public static bool _g1363(string type)
	{
		if (_g3930.Copyright_LorriVik_g3991(type))
			return true;

		if (type == "bool" || type == "wchar_t")
			return true;

		if (_g1500._g1503(type))
			return true;

		return false;
	}

	/// <summary>
	/// Hoists an inline-constructed object into a named temporary and passes its address. The span
	/// from start to to is replaced by &amp; plus the temporary name from _g4208._g4233. A
	/// declaration of type, name and initializer; is placed before the line, or after its first
	/// line break when start lies past that break. Does nothing in shared_ptr mode or when from or
	/// to is -1. start is advanced by the declaration length, so it still points at the &amp;.
	/// </summary>
	public static void _g1364(ref string line, ref int start, string type, string genericArguments, int from, int to)
	{
		if (Options._g1402._g1463)
			return;

		if (from == -1 || to == -1)
			return;

		Copyright_LorriVik_g1466._g1477(type, _g3019._g3028(genericArguments));

		var tempName = _g4208._g4233;
		var initializer = line.Substring(from, 1 + to - from);

		var declaration = Copyright_LorriVik_g3466._g3488(line) + type.Replace(".", "::") + genericArguments + " " + tempName + initializer + ";\r\n";

		line = _g1083._g1085(line, start, 1 + to - start, "&" + tempName);

		var newLineIndex = Copyright_LorriVik_g3466._g3519(line, "\r\n", 0, false, true);

		if (newLineIndex > -1 && start > newLineIndex)
			line = line.Substring(0, newLineIndex) + "\r\n" + declaration + line.Substring(newLineIndex + "\r\n".Length);
		else
			line = declaration + line;

		start += declaration.Length;
	}

	/// <summary>
	/// Default value text for a type kind: 0 for kinds the _g3930 check accepts, then an empty
	/// string literal, 0.0D, 0.0F, false, a null character literal, and std::any() or nullptr for
	/// Object depending on option _g1427. In C# mode, decimal, date and the pointer-sized integer
	/// kinds have their own values; any other kind gives nullptr.
	/// </summary>
	public static string _g1365(Copyright_LorriVik_g446 type)
	{
		if (_g3930.Copyright_LorriVik_g3991(type))
			return "0";

		switch (type)
		{
			case Copyright_LorriVik_g446.String:
				return "\"\"";

			case Copyright_LorriVik_g446.Double:
				return "0.0D";

			case Copyright_LorriVik_g446.Float:
				return "0.0F";

			case Copyright_LorriVik_g446.Boolean:
				return "false";

			case Copyright_LorriVik_g446.Object:
			{
				if (Options._g1402._g1427)
					return "std::any()";

				return "nullptr";
			}

			case Copyright_LorriVik_g446.Char:
			{
				return "'\\0'";
			}

			default:
			{
				if (App._g22)
				{
					switch (type)
					{
						case Copyright_LorriVik_g446.Decimal:
						{
							return "0";
						}

						case Copyright_LorriVik_g446.Date:
						{
							return "DateTime::MinValue";
						}

						case Copyright_LorriVik_g446.IntPtr:
						{
							return "System::IntPtr::Zero";
						}

						case Copyright_LorriVik_g446.UIntPtr:
						{
							return "System::UIntPtr::Zero";
						}
					}
				}

				return "nullptr";
			}
		}
	}

	/// <summary>
	/// Default value text for a named type. Built-in kinds go through the overload above unless
	/// skipBuiltIn is set. std::optional gives std::nullopt and other std types a value-initialized
	/// T&lt;args&gt;(). Types accepted by _g138, except System.Nullable, are value-initialized too.
	/// Types accepted by _g133 become static_cast&lt;T&gt;(0), types the current class reports
	/// through _g3399 become T(), and everything else is nullptr.
	/// </summary>
	public static string _g1365(string type, string genericArguments, bool skipBuiltIn)
	{
		if (!skipBuiltIn)
		{
			var typeKind = _g3930._g4005(type);

			if (typeKind != Copyright_LorriVik_g446.None)
				return _g1365(typeKind);
		}

		if (_g1083._g1089(type, "std::"))
		{
			if (type == "std::optional")
				return "std::nullopt";

			return type.Replace(".", "::") + genericArguments.Replace(".", "::") + "()";
		}

		if (Copyright_LorriVik_g1761._g138(type) && type != "System.Nullable")
			return type.Replace(".", "::") + genericArguments.Replace(".", "::") + "()";

		if (Copyright_LorriVik_g1761._g133(type))
			return "static_cast<" + type + ">(0)";

		if (_g4548._g4317._g3399(type))
			return type + "()";

		return "nullptr";
	}

	/// <summary>
	/// Turns an array declaration into a std::vector. The rank is the number of '[' in Java mode,
	/// and '[' plus ',' in C# mode; rank - 1 inner vectors wrap the element. Example: C# int[,] has
	/// rank 2 and gives type std::vector with arguments &lt;std::vector&lt;int&gt;&gt; when int
	/// takes no pointer suffix. arrayPart is cleared.
	/// </summary>
	public static void Copyright_LorriVik_g1366(ref string arrayPart, ref string type, ref string genericArguments)
	{
		int rank;
		if (App._g17)
			rank = Copyright_LorriVik_g3466._g3533(arrayPart, '[');
		else
			rank = Copyright_LorriVik_g3466._g3533(arrayPart, '[') + Copyright_LorriVik_g3466._g3533(arrayPart, ',');

		var pointer = _g1337(type, false);

		if (rank == 1)
		{
			genericArguments = "<" + type + genericArguments + pointer + ">";
		}
		else
		{
			genericArguments = "<" + Copyright_LorriVik_g3466._g3543(rank - 1, "std::vector<") + type + genericArguments + pointer + Copyright_LorriVik_g3466._g3543(rank - 1, ">") + ">";
		}

		type = "std::vector";
		arrayPart = "";
	}

	/// <summary>
	/// Same conversion, but it also produces the source-language form: a List or ArrayList nest of
	/// the original type, with the original type becoming System.Collections.Generic.List or
	/// ArrayList.
	/// </summary>
	public static void Copyright_LorriVik_g1366(ref string arrayPart, ref string type, ref string originalType, ref string genericArguments, ref string originalGenericArguments)
	{
		int rank;
		if (App._g17)
			rank = Copyright_LorriVik_g3466._g3533(arrayPart, '[');
		else
			rank = Copyright_LorriVik_g3466._g3533(arrayPart, '[') + Copyright_LorriVik_g3466._g3533(arrayPart, ',');

		var pointer = _g1337(type, false);

		if (rank == 1)
		{
			genericArguments = "<" + type + genericArguments + pointer + ">";
			originalGenericArguments = "<" + originalType + originalGenericArguments + ">";
		}
		else
		{
			genericArguments = "<" + Copyright_LorriVik_g3466._g3543(rank - 1, "std::vector<") + type + genericArguments + pointer + Copyright_LorriVik_g3466._g3543(rank - 1, ">") + ">";

			if (App._g17)
				originalGenericArguments = "<" + Copyright_LorriVik_g3466._g3543(rank - 1, "ArrayList<") + originalType + originalGenericArguments + Copyright_LorriVik_g3466._g3543(rank - 1, ">") + ">";
			else
				originalGenericArguments = "<" + Copyright_LorriVik_g3466._g3543(rank - 1, "List<") + originalType + originalGenericArguments + Copyright_LorriVik_g3466._g3543(rank - 1, ">") + ">";
		}

		arrayPart = "";
		type = "std::vector";

		if (App._g17)
			originalType = "ArrayList";
		else
			originalType = "System.Collections.Generic.List";
	}

	public static string _g1367 => "For the 'modules' output option, the 'export' keyword is applied to classes, but no classes exist in the output.";

	/// <summary>
	/// Size text taken from a brace initializer: {1, 2, 3} gives [3], and an empty or unmatched
	/// brace gives [].
	/// </summary>
	public static string _g1368(string line, int openBrace)
	{
		var closeBrace = _g410._g418(line, openBrace);

		if (closeBrace > -1)
		{
			var contents = _g410.Copyright_LorriVik_g416(line, openBrace, closeBrace);

			if (contents.Length > 0)
			{
				var elements = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(contents, ',', false);

				return "[" + elements.Length + "]";
			}
		}

		return "[]";
	}

	public static string _g1369 => "StaticConstructor";

	/// <summary>
	/// Emulates a static constructor. Its body, gathered by _g613._g627, goes into a new private
	/// nested class StaticConstructor whose constructor runs it, and a private static field of that
	/// class is declared, so the body runs when the field is initialized. The new lines are written
	/// in source syntax, one indent step deeper, and inserted after lineIndex.
	/// </summary>
	public static void _g1370(string line, List<string> lines, int lineIndex)
	{
		var bodyLines = new List<string>();
		_g613._g627(lines, lineIndex, bodyLines);

		var indent = Copyright_LorriVik_g3466._g3488(line);

		var classLines = new List<string>();

		classLines.Add(indent + "private class " + _g1369);
		classLines.Add(indent + "{");
		classLines.Add(indent + _g4208._g4220 + "public " + _g1369 + "()");
		classLines.Add(indent + _g4208._g4220 + "{");

		for (var i = 0; i < bodyLines.Count; i++)
			classLines.Add(_g4208._g4220 + bodyLines[i]);

		classLines.Add(indent + _g4208._g4220 + "}");
		classLines.Add(indent + "}");
		classLines.Add("");

		// The field's type is qualified with the current class name when there is one.
		if (_g4548._g4317._g3417().Length > 0)
			classLines.Add(indent + "private static " + _g4548._g4317._g3417() + "." + _g1369 + " staticConstructor;");
		else
			classLines.Add(indent + "private static " + _g1369 + " staticConstructor;");

		classLines.Add("");

		lines.InsertRange(lineIndex + 1, classLines);
	}

	/// <summary>
	/// With option _g1423 on, short, int and the placeholder integer names become fixed-width std::
	/// integer types. Otherwise only the placeholders are replaced, by built-in spellings such as
	/// long long.
	/// </summary>
	public static void Copyright_LorriVik_g1371(ref string line)
	{
		if (Options._g1402._g1423)
		{
			line = Copyright_LorriVik_g3466._g3514(line, "short", "std::int16_t", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "int", "std::int32_t", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempSignedChar", "std::int8_t", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempUnsignedChar", "std::uint8_t", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempLong", "std::int64_t", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempUnsignedShort", "std::uint16_t", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempUnsignedInt", "std::uint32_t", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempUnsignedLong", "std::uint64_t", true, true);
		}
		else
		{
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempSignedChar", "signed char", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempUnsignedChar", "unsigned char", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempLong", "long long", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempUnsignedShort", "unsigned short", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempUnsignedInt", "unsigned int", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "DorbevoCoreTempUnsignedLong", "unsigned long long", true, true);
		}
	}

	/// <summary>
	/// Replaces every occurrence of each placeholder in the whole source text with the name
	/// _g3930._g4009 gives for the matching kind.
	/// </summary>
	public static void _g1372(ref string source)
	{
		source = source.Replace("DorbevoCoreTempSignedChar", _g3930._g4009(Copyright_LorriVik_g446.SByte));
		source = source.Replace("DorbevoCoreTempUnsignedChar", _g3930._g4009(Copyright_LorriVik_g446.Byte));
		source = source.Replace("DorbevoCoreTempLong", _g3930._g4009(Copyright_LorriVik_g446.Long));
		source = source.Replace("DorbevoCoreTempUnsignedShort", _g3930._g4009(Copyright_LorriVik_g446.UnsignedShort));
		source = source.Replace("DorbevoCoreTempUnsignedInt", _g3930._g4009(Copyright_LorriVik_g446.UnsignedInt));
		source = source.Replace("DorbevoCoreTempUnsignedLong", _g3930._g4009(Copyright_LorriVik_g446.UnsignedLong));
	}

	/// <summary>
	/// In shared_ptr mode, rewrites a '*' that ends a template argument, before '&gt;' or before
	/// ',' inside &lt;...&gt;, so std::vector&lt;Foo*&gt; becomes
	/// std::vector&lt;std::shared_ptr&lt;Foo&gt;&gt;. Casts are switched instead:
	/// static_cast&lt;Foo*&gt; becomes std::static_pointer_cast&lt;Foo&gt;, and dynamic_cast
	/// likewise. Arguments of array&lt;, enable_shared_from_this and std::shared_ptr only lose the
	/// '*'. tracker._g535 is called for each change when a tracker is given.
	/// </summary>
	public static void _g1373(ref string line, _g497 tracker)
	{
		if (Options._g1402._g1463)
		{
			var index = -1;

			while ((index = Copyright_LorriVik_g3466._g3519(line, '*', index + 1)) > -1 && index != line.Length - 1)
			{
				if (App._g58)
					return;

				var nextChar = Copyright_LorriVik_g3466._g3535(line, index + 1);

				var openAngle = -1;

				if (nextChar == '>')
				{
					var closeAngle = line.IndexOf('>', index + 1);
					openAngle = _g410.Copyright_LorriVik_g441(line, closeAngle);
				}
				else if (nextChar == ',' && line.IndexOf('>', index + 1) > index)
				{
					openAngle = _g410._g417(line, index, _g408.Angle);
				}

				if (openAngle > -1)
				{
					line = line.Remove(index, 1);

					if (!Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, openAngle + 1, "array<", true, false, true))
					{
						var beforeAngle = line.Substring(0, openAngle).TrimEnd();

						if (_g1083.Copyright_LorriVik_g1091(beforeAngle, "static_cast"))
						{
							var castIndex = _g1083.Copyright_LorriVik_g1096(line, "static_cast", openAngle);

							line = _g1083._g1085(line, castIndex, "static_cast".Length, "std::static_pointer_cast");

							if (tracker != null)
								tracker._g535();
						}
						else if (_g1083.Copyright_LorriVik_g1091(beforeAngle, "dynamic_cast"))
						{
							var castIndex = _g1083.Copyright_LorriVik_g1096(line, "dynamic_cast", openAngle);

							line = _g1083._g1085(line, castIndex, "dynamic_cast".Length, "std::dynamic_pointer_cast");

							if (tracker != null)
								tracker._g535();
						}
						else if (!_g1083.Copyright_LorriVik_g1091(beforeAngle, "enable_shared_from_this") &&
								 !_g1083.Copyright_LorriVik_g1091(beforeAngle, "std::shared_ptr"))
						{
							var typeName = _g3047._g3054(line, index - 1);

							if (typeName.Length > 0)
							{
								var typeIndex = _g1083.Copyright_LorriVik_g1096(line, typeName, index - 1);

								// The '>' is inserted at the old '*' position before
								// std::shared_ptr< goes in at typeIndex, so the first insert does
								// not move typeIndex.
								line = line.Insert(index, ">");
								line = line.Insert(typeIndex, "std::shared_ptr<");

								if (tracker != null)
									tracker._g535();
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Object pointers become std::any when option _g1427 is on and void* otherwise; the lowercase
	/// object form is handled only in C# mode. std::shared_ptr&lt;Object&gt; becomes
	/// std::shared_ptr&lt;void&gt; in every mode.
	/// </summary>
	public static void _g1374(ref string line)
	{
		if (Options._g1402._g1427)
		{
			line = Copyright_LorriVik_g3466._g3514(line, "Object *", "std::any ", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "Object*", "std::any", true, true);
		}
		else
		{
			line = Copyright_LorriVik_g3466._g3514(line, "Object *", "void *", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "Object*", "void*", true, true);
		}

		if (App._g22)
		{
			if (Options._g1402._g1427)
			{
				line = Copyright_LorriVik_g3466._g3514(line, "object *", "std::any ", true, true);
				line = Copyright_LorriVik_g3466._g3514(line, "object*", "std::any", true, true);
			}
			else
			{
				line = Copyright_LorriVik_g3466._g3514(line, "object *", "void *", true, true);
				line = Copyright_LorriVik_g3466._g3514(line, "object*", "void*", true, true);
			}
		}

		line = Copyright_LorriVik_g3466._g3514(line, "std::shared_ptr<Object>", "std::shared_ptr<void>", true, true);
	}

	/// <summary>
	/// In shared_ptr mode, every standalone this becomes shared_from_this(). In a constructor the
	/// result is reported, because shared_from_this cannot be used before a shared_ptr owns the
	/// object, and the constructor runs before that.
	/// </summary>
	public static void _g1375(ref string line, bool isConstructor)
	{
		if (Options._g1402._g1463)
		{
			var index = -1;

			while ((index = Copyright_LorriVik_g3466._g3520(line, "this", index + 1, true)) > -1)
			{
				if (App._g58)
					return;

				if (IsStandaloneThis(line, index))
					line = _g1083._g1085(line, index, "this".Length, "shared_from_this()");
			}

			if (isConstructor)
			{
				if (_g1083._g1094(line, "shared_from_this()") > -1)
					_g3238.Copyright_LorriVik_g3261(Copyright_LorriVik_g481.CantUseSharedThisPointerInConstructor);
			}
		}
	}

	/// <summary>
	/// In shared_ptr mode, a derived class gets its own protected shared_from_this that casts the
	/// base's result to the derived type with std::static_pointer_cast; a class without a base gets
	/// nothing.
	/// </summary>
	public static void Copyright_LorriVik_g1376(string indent, StringBuilder output, string className, string baseClass, List<string> lines, int lineIndex)
	{
		if (Options._g1402._g1463)
		{
			if (baseClass.Length == 0)
				return;

			output.Append("\r\n\r\n" + indent + "protected:");
			output.Append("\r\n" + indent + _g4208._g4220 + "std::shared_ptr<" + className + "> shared_from_this()");
			output.Append("\r\n" + indent + _g4208._g4220 + "{");
			output.Append("\r\n" + indent + _g4208._g4220 + _g4208._g4220 + "return std::static_pointer_cast<" + className + ">(" + baseClass.Replace(".", "::") + "::shared_from_this());");
			output.Append("\r\n" + indent + _g4208._g4220 + "}");
		}
	}

	/// <summary>
	/// True when the line calls one of the listed standard algorithms; lines without std:: skip the
	/// seven searches.
	/// </summary>
	public static bool _g1377(string line)
	{
		if (_g1083._g1094(line, "std::") > -1)
		{
			if (_g1083._g1094(line, "std::reverse(") > -1 || _g1083._g1094(line, "std::sort(") > -1 || _g1083._g1094(line, "std::find(") > -1 ||
				_g1083._g1094(line, "std::for_each(") > -1 || _g1083._g1094(line, "std::find_if(") > -1 || _g1083._g1094(line, "std::count_if(") > -1 ||
				_g1083._g1094(line, "std::copy_n(") > -1)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Prefixes character literals with the prefix chosen by option _g1400: u8, L, u or U. After
	/// the insert, index is set onto the shifted closing quote (old position plus the prefix
	/// length), so the next search starts after the literal. Example: 'a' becomes L'a'.
	/// </summary>
	private static void PrefixCharLiterals(ref string line)
	{
		if (Options._g1402._g1400 == _g1400.None)
			return;

		var index = -1;

		while (index < line.Length - 1 && (index = Copyright_LorriVik_g3466._g3519(line, "'", index + 1, false, true)) > -1)
		{
			if (App._g58)
				return;

			var closeQuote = Copyright_LorriVik_g3466._g3530(line, index);

			if (closeQuote == -1)
				return;

			if (Options._g1402._g1400 == _g1400.StdU8String)
			{
				line = line.Insert(index, "u8");

				index = closeQuote + 2;
			}
			else
			{
				if (Options._g1402._g1400 == _g1400.StdWString)
					line = line.Insert(index, "L");
				else if (Options._g1402._g1400 == _g1400.StdU16String)
					line = line.Insert(index, "u");
				else if (Options._g1402._g1400 == _g1400.StdU32String)
					line = line.Insert(index, "U");

				index = closeQuote + 1;
			}
		}
	}

	/// <summary>
	/// Turns the operands joined by '+' around a string token into strings. It walks left while the
	/// token is preceded by '+', then right while it is followed by '+' (but not +=). Numeric
	/// operands become std::to_wstring(x) except in the u8, u16 and u32 string modes. Other
	/// operands that _g1394 accepts get .ToString(), or .toString() in Java mode, after being
	/// wrapped in parentheses when _g3715 says so; any other operand ends the walk. A '.' right
	/// after the token leaves the line alone, and start and end are kept pointing at the token.
	/// </summary>
	public static void _g1379(ref string line, string token, ref int start, ref int end)
	{
		string toStringCall;

		if (App._g17)
			toStringCall = ".toString()";
		else
			toStringCall = ".ToString()";

		char nextChar;
		if (end < line.Length)
		{
			nextChar = Copyright_LorriVik_g3466._g3535(line, end);

			if (nextChar == '.')
				return;
		}
		else
		{
			nextChar = '\0';
		}

		if (start > 0 && Copyright_LorriVik_g3466._g3537(line, start - 1) == '+')
		{
			var previousChar = '+';
			var searchIndex = start - 1;

			while (previousChar == '+')
			{
				if (App._g58)
					return;

				var plusIndex = line.LastIndexOf('+', searchIndex);

				if (plusIndex == 0)
					break;

				var operand = Copyright_LorriVik_g3641._g3703(line, plusIndex, _g3639.MultiplicativeOrHigher).Trim();

				if (operand.Length == 0 || _g1083._g1087(operand, '+'))
					break;

				var operandIndex = _g1083.Copyright_LorriVik_g1096(line, operand, plusIndex);
				var operandType = _g3930._g4014(operand);

				if (_g3930._g3999(operandType) && Options._g1402._g1400 != _g1400.StdU8String && Options._g1402._g1400 != _g1400.StdU16String &&
					Options._g1402._g1400 != _g1400.StdU32String)
				{
					var operandLength = operand.Length;
					operand = Copyright_LorriVik_g3641._g3714(operand);

					line = _g1083._g1085(line, operandIndex, operandLength, "std::to_wstring(" + operand + ")");
					// Wrapping in std::to_wstring can also change the operand text, so start is
					// found again by searching for the token rather than shifted by a fixed
					// amount.
					start = _g1083._g1094(line, token, operandIndex + ("std::to_wstring(" + operand + ")").Length);
					end = start + token.Length;
				}
				else
				{
					if (!_g1394(operandType))
						break;

					if (Copyright_LorriVik_g3641._g3715(operand))
					{
						line = _g1083._g1085(line, operandIndex, operand.Length, "(" + operand + ")" + toStringCall);

						// The parentheses add 2 characters on top of the call text, so start and
						// end move by its length plus 2.
						start += toStringCall.Length + 2;
						end += toStringCall.Length + 2;
					}
					else
					{
						line = line.Insert(operandIndex + operand.Length, toStringCall);
						start += toStringCall.Length;
						end += toStringCall.Length;
					}
				}

				if (operandIndex == 0)
					break;

				searchIndex = operandIndex - 1;
				previousChar = Copyright_LorriVik_g3466._g3537(line, searchIndex);
			}
		}

		if (end < line.Length && !Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, end, "+=", true, true, true))
		{
			var position = end;

			while (nextChar == '+')
			{
				if (App._g58)
					return;

				var plusIndex = line.IndexOf('+', position);

				if (plusIndex == line.Length - 1)
					break;

				var operand = Copyright_LorriVik_g3641._g3704(line, plusIndex, _g3639.MultiplicativeOrHigher).Trim();

				if (operand.Length == 0)
					break;

				var operandIndex = _g1083._g1094(line, operand, position);
				var operandEnd = operandIndex + operand.Length;
				var operandType = _g3930._g4014(operand);

				if (_g3930._g3999(operandType) && Options._g1402._g1400 != _g1400.StdU8String && Options._g1402._g1400 != _g1400.StdU16String &&
					Options._g1402._g1400 != _g1400.StdU32String)
				{
					var operandLength = operand.Length;
					operand = Copyright_LorriVik_g3641._g3714(operand);

					line = _g1083._g1085(line, operandIndex, operandLength, "std::to_wstring(" + operand + ")");

					position = operandEnd + "std::to_wstring()".Length;
				}
				else
				{
					if (!_g1394(operandType))
						break;

					if (Copyright_LorriVik_g3641._g3715(operand))
					{
						line = _g1083._g1085(line, operandIndex, operand.Length, "(" + operand + ")" + toStringCall);

						position = operandEnd + 2 + toStringCall.Length;
					}
					else
					{
						line = line.Insert(operandEnd, toStringCall);
						position = operandEnd + toStringCall.Length;
					}
				}

				if (position == line.Length)
					break;

				nextChar = Copyright_LorriVik_g3466._g3535(line, position);
			}
		}
	}

	/// <summary>
	/// Prefixes string literals like PrefixCharLiterals does, but is skipped entirely when a
	/// mapping exists for the string type (java.lang.String in Java mode, System.String otherwise).
	/// Literals inside std::format, and inside calls whose name or preceding name passes _g488's
	/// check, stay unprefixed; for a checked name the search jumps to the closing parenthesis. For
	/// u8, closeQuote is bumped by one so that closeQuote + 1 lands on the shifted closing quote,
	/// as with the one-character prefixes.
	/// </summary>
	private static void PrefixStringLiterals(ref string line)
	{
		if (Options._g1402._g1400 == _g1400.None)
			return;

		if (App._g17)
		{
			if (_g1150._g1155("java.lang.String").Length > 0)
				return;
		}
		else if (_g1150._g1155("System.String").Length > 0)
		{
			return;
		}

		var index = -1;

		while (index < line.Length - 1 && (index = Copyright_LorriVik_g3466._g3519(line, "\"", index + 1, false, true)) > -1)
		{
			if (App._g58)
				return;

			var closeQuote = Copyright_LorriVik_g3466.Copyright_LorriVik_g3531(line, index);

			if (closeQuote == -1)
				return;

			if (index > 0)
			{
				var openParen = _g410._g417(line, index, _g408.Round);

				if (openParen > 0)
				{
					var functionName = _g3047._g3054(line, openParen - 1);

					if (functionName.Length > 0)
					{
						if (functionName == "std::format")
							continue;

						if (_g488.Copyright_LorriVik_g491(functionName))
						{
							var closeParen = _g410._g418(line, openParen);

							if (closeParen > -1)
								index = closeParen;

							continue;
						}

						var functionIndex = _g1083.Copyright_LorriVik_g1096(line, functionName, openParen);

						if (functionIndex > 0)
						{
							var previousName = _g3047._g3054(line, functionIndex - 1);

							if (previousName.Length > 0 && _g488.Copyright_LorriVik_g491(previousName))
								continue;
						}
					}
				}
			}

			if (Options._g1402._g1400 == _g1400.StdWString)
				line = line.Insert(index, "L");
			else if (Options._g1402._g1400 == _g1400.StdU8String)
			{
				line = line.Insert(index, "u8");
				closeQuote++;
			}
			else if (Options._g1402._g1400 == _g1400.StdU16String)
				line = line.Insert(index, "u");
			else if (Options._g1402._g1400 == _g1400.StdU32String)
				line = line.Insert(index, "U");

			index = closeQuote + 1;
		}
	}

	/// <summary>
	/// Appends the C++ s literal suffix to every string literal, which makes it a std::string
	/// object, so "abc" becomes "abc"s. changed is set when any literal is found.
	/// </summary>
	private static void AppendStringSuffix(ref string line, ref bool changed)
	{
		var index = -1;

		while (index < line.Length - 1 && (index = Copyright_LorriVik_g3466._g3519(line, "\"", index + 1, false, true)) > -1)
		{
			if (App._g58)
				return;

			var closeQuote = Copyright_LorriVik_g3466.Copyright_LorriVik_g3531(line, index);

			if (closeQuote <= -1)
				break;

			line = line.Insert(closeQuote + 1, "s");

			index = closeQuote + 1;
			changed = true;
		}
	}

	/// <summary>
	/// Applies the string options in order: the s suffix first, then prefixes, so a literal can end
	/// as L"abc"s. Type names then follow the chosen character type; in mode None, wide names such
	/// as std::wstring and wchar_t narrow to std::string and char.
	/// </summary>
	public static void _g1382(ref string line, ref bool changed)
	{
		if (Options._g1402.Copyright_LorriVik_g1406)
			AppendStringSuffix(ref line, ref changed);

		if (Options._g1402._g1400 != _g1400.None)
		{
			PrefixStringLiterals(ref line);
			PrefixCharLiterals(ref line);
		}

		if (Options._g1402._g1400 == _g1400.None)
		{
			line = Copyright_LorriVik_g3466._g3514(line, "std::wstring", "std::string", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "wchar_t", "char", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "std::wstring::npos", "std::string::npos", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "std::to_wstring", "std::to_string", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "std::wcout", "std::cout", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "std::wcin", "std::cin", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "std::getwchar", "std::getchar", true, true);
		}
		else if (Options._g1402._g1400 == _g1400.StdU8String)
		{
			line = Copyright_LorriVik_g3466._g3514(line, "std::wstring", "std::u8string", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "wchar_t", "char8_t", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "std::wstring::npos", "std::u8string::npos", true, true);
		}
		else if (Options._g1402._g1400 == _g1400.StdU16String)
		{
			line = Copyright_LorriVik_g3466._g3514(line, "std::wstring", "std::u16string", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "wchar_t", "char16_t", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "std::wstring::npos", "std::u16string::npos", true, true);
		}
		else if (Options._g1402._g1400 == _g1400.StdU32String)
		{
			line = Copyright_LorriVik_g3466._g3514(line, "std::wstring", "std::u32string", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "wchar_t", "char32_t", true, true);
			line = Copyright_LorriVik_g3466._g3514(line, "std::wstring::npos", "std::u32string::npos", true, true);
		}
	}

	/// <summary>
	/// Drops new after throw so the exception is thrown by value, and reports a finally line as
	/// having no C++ equivalent.
	/// </summary>
	public static void _g1383(ref string line)
	{
		line = Copyright_LorriVik_g3466._g3514(line, "throw new ", "throw ", true, true);

		if (line.Trim() == "finally")
			_g3238.Copyright_LorriVik_g3261(Copyright_LorriVik_g481.NoEquivalentToFinallyClause);
	}

	/// <summary>
	/// Adds public to each base in a class header, so class A : B, C becomes class A : public B,
	/// public C. Template headers and enum class lines are skipped. When the first ':' is half of
	/// ::, the next ':' after it is used instead.
	/// </summary>
	public static void _g1384(ref string line)
	{
		if (Copyright_LorriVik_g3466._g3520(line, "class", 0, true) > -1 && !Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, 0, "template<", true, true, true) && _g1083._g1094(line, "enum class") == -1)
		{
			var colonIndex = line.IndexOf(':');

			if (colonIndex > -1)
			{
				if (colonIndex + 1 < line.Length && line[colonIndex + 1] == ':')
					colonIndex = line.IndexOf(':', colonIndex + 2);

				if (colonIndex > -1)
				{
					var baseTypes = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(line.Substring(colonIndex + 1).Trim(), ',', false);
					var baseList = "";

					for (var i = 0; i < baseTypes.Length; i++)
					{
						if (i > 0)
							baseList += ", ";

						baseList += "public " + baseTypes[i].Trim();
					}

					line = line.Substring(0, colonIndex).TrimEnd() + " : " + baseList;
				}
			}
		}
	}

	/// <summary>
	/// Builds a forward declaration, inside a nested namespace when one is given: namespace App.Ui
	/// with class Form gives namespace App::Ui { class Form; }. With useShortNames, the class and
	/// each namespace part use the short names from _g3060. prefix goes right before class inside
	/// the braces, or on its own line when there is no namespace.
	/// </summary>
	public static string _g1385(string namespaceName, string className, string prefix, bool useShortNames)
	{
		if (useShortNames && _g3060.Copyright_LorriVik_g3101(className, out var shortName))
			className = shortName;

		if (namespaceName.Length > 0)
		{
			var declaration = "namespace ";
			var parts = namespaceName.Split('.');

			for (var i = 0; i < parts.Length; i++)
			{
				if (useShortNames)
				{
					if (i > 0)
						declaration += "::";

					declaration += _g3060._g3099(parts[i].Trim());
				}
				else
				{
					if (i > 0)
						declaration += "::";

					declaration += parts[i].Trim();
				}
			}

			declaration += " { ";

			if (prefix.Length > 0)
				declaration += prefix;

			declaration = declaration + "class " + className + ";";
			declaration += " }";

			return declaration;
		}

		if (prefix.Length > 0)
		{
			return prefix + "\r\nclass " + className + ";";
		}
		else
		{
			return "class " + className + ";";
		}
	}

	/// <summary>
	/// Removes virtual when override or final already marks the method.
	/// </summary>
	public static void Copyright_LorriVik_g1386(ref string line)
	{
		if (Copyright_LorriVik_g3466._g3520(line, "override", 0, true) > -1 || Copyright_LorriVik_g3466._g3520(line, "final", 0, true) > -1)
			line = Copyright_LorriVik_g3466._g3514(line, "virtual ", "", false, true);
	}

	/// <summary>
	/// Element count of a built-in array by the sizeof division, giving (sizeof(a) / sizeof(a[0])).
	/// </summary>
	public static string _g1387(string arrayName)
	{
		return "(sizeof(" + arrayName + ") / sizeof(" + arrayName + "[0]))";
	}

	/// <summary>
	/// Drops an initializer that only repeats the declared container type. Example:
	/// std::vector&lt;int&gt; v = std::vector&lt;int&gt;(); loses = std::vector&lt;int&gt;() and
	/// the space before it, giving std::vector&lt;int&gt; v;. In the brace form, the type text is
	/// removed and = {...} is kept. The declaration must start with the same container, optionally
	/// static, be followed by a plain name, and carry the same template arguments as the value.
	/// </summary>
	public static void _g1388(ref string line)
	{
		var endsWithCall = _g1083.Copyright_LorriVik_g1091(line, ");");
		var endsWithBrace = !endsWithCall && _g1083.Copyright_LorriVik_g1091(line, "};") || Copyright_LorriVik_g3466._g3497(line, -1, '>', true);

		if (endsWithCall || endsWithBrace)
		{
			foreach (var collectionType in CollectionTypeNames)
			{
				int assignIndex;

				if ((assignIndex = Copyright_LorriVik_g3466._g3520(line, "= " + collectionType + "<", 0, true)) > -1)
				{
					var declaration = line.Substring(0, assignIndex).Trim();

					if (_g1083._g1089(declaration, collectionType + "<") || _g1083._g1089(declaration, "static " + collectionType + "<"))
					{
						var declarationOpen = declaration.IndexOf('<');
						var declarationClose = _g410._g440(declaration, declarationOpen);

						if (declarationClose > -1 && _g3047._g3052(declaration.Substring(declarationClose + 1).Trim()))
						{
							var valueOpen = line.IndexOf('<', assignIndex);
							var valueClose = _g410._g440(line, valueOpen);

							if (valueClose > -1 && _g410.Copyright_LorriVik_g416(declaration, declarationOpen, declarationClose) == _g410.Copyright_LorriVik_g416(line, valueOpen, valueClose))
							{
								if (endsWithCall)
								{
									// When the call has no arguments, the whole span through the
									// last ')' goes. Otherwise only = and the type are removed and
									// the argument list remains, giving for example
									// std::vector<int> v(10);.
									if (_g1083.Copyright_LorriVik_g1091(_g1083._g1084(line), "();"))
									{
										var closeParen = line.LastIndexOf(')');

										line = line.Remove(assignIndex, 1 + closeParen - assignIndex);
									}
									else
									{
										line = line.Remove(assignIndex, 1 + valueClose - assignIndex);
									}

									if (line[assignIndex - 1] == ' ')
										line = line.Remove(assignIndex - 1, 1);
								}
								else if (endsWithBrace)
								{
									var typeIndex = _g1083._g1094(line, collectionType, assignIndex);

									line = line.Remove(typeIndex, 1 + valueClose - typeIndex);
									Copyright_LorriVik_g3466._g3522(ref line);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Array conversion in three steps: new array&lt;...&gt; expressions first, then the remaining
	/// array&lt;...&gt; types, then _g1847._g1852.
	/// </summary>
	public static void _g1389(ref string line, List<string> lines, int lineIndex)
	{
		ConvertNewArrays(ref line, lines, lineIndex);
		_g1390(ref line);
		_g1847._g1852(ref line);
	}

	/// <summary>
	/// Converts array&lt;T&gt; and array&lt;T, N&gt; types. With option _g1453 they become
	/// std::vector, nested N times for a numeric rank, and any '*' after them is handled first. In
	/// a parameter, which _g410._g429 places in round but not angle brackets, it becomes &amp; and
	/// a following const is dropped; before a non-name character it is removed; otherwise it is
	/// stripped from each declarator. Without the option they become raw element types with
	/// pointers and brackets. Example: array&lt;int, 2&gt; becomes
	/// std::vector&lt;std::vector&lt;int&gt;&gt;.
	/// </summary>
	public static void _g1390(ref string line)
	{
		var index = -1;

		while ((index = Copyright_LorriVik_g3466._g3520(line, "array<", index + 1, true)) > -1)
		{
			if (App._g58)
				return;

			var openAngle = index + "array".Length;
			var arguments = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(_g410.Copyright_LorriVik_g416(line, openAngle), ',', false);

			if (Options._g1402._g1453 && arguments.Length <= 2)
			{
				var closeAngle = _g410._g440(line, openAngle);

				if (closeAngle == -1)
					return;

				if (closeAngle + 1 < line.Length)
				{
					var nextChar = Copyright_LorriVik_g3466._g3535(line, closeAngle + 1);

					if (nextChar == '*')
					{
						var starIndex = line.IndexOf(nextChar, closeAngle + 1);

						if (_g410._g429(line, index, _g408.Round) && !_g410._g429(line, index, _g408.Angle))
						{
							line = _g1083.Copyright_LorriVik_g1086(line, starIndex, '&');

							if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, starIndex + 1, "const ", true, false, true))
							{
								var constIndex = _g1083._g1094(line, "const", starIndex + 1);

								line = line.Remove(constIndex, "const".Length + 1);
							}
						}
						else if (!_g3047._g3048(Copyright_LorriVik_g3466._g3535(line, starIndex + 1)))
						{
							line = line.Remove(starIndex, 1);
						}
						else
						{
							var declarators = line.Substring(closeAngle + 1).Trim();
							var names = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(declarators, ',', false);
							var newDeclarators = "";

							for (var i = 0; i < names.Length; i++)
							{
								var name = names[i].Trim();

								if (i > 0)
									newDeclarators += ", ";

								newDeclarators += name.TrimStart('*', ' ');
							}

							if (newDeclarators != declarators)
								line = line.Substring(0, closeAngle + 1) + " " + newDeclarators;
						}
					}
				}

				if (arguments.Length == 1)
				{
					line = _g1083._g1085(line, index, "array".Length, "std::vector");
				}
				else
				{
					int rank;
					if (int.TryParse(arguments[1].Trim(), out rank))
					{
						var vectorType = Copyright_LorriVik_g3466._g3543(rank, "std::vector<") + arguments[0].Trim() + Copyright_LorriVik_g3466._g3543(rank, ">");

						line = _g1083._g1085(line, index, 1 + closeAngle - index, vectorType);
					}
					else
					{
						line = _g1083._g1085(line, index, "array".Length, "std::vector");
					}
				}
			}
			else
			{
				// Raw mode. An element of the form array<...> that holds only array templates
				// counts as a pointer when it has a '*' not right after '>'; any other element
				// counts as a pointer when it ends in '*'.
				var isPointerElement = false;

				var angleIndex = -1;

				while ((angleIndex = arguments[0].IndexOf('<', angleIndex + 1)) > -1)
				{
					if (!_g1083.Copyright_LorriVik_g1091(arguments[0].Substring(0, angleIndex).TrimEnd(), "array"))
					{
						isPointerElement = true;

						break;
					}
				}

				if (!isPointerElement && _g1083._g1089(arguments[0], "array"))
				{
					var starIndex = -1;

					while ((starIndex = arguments[0].IndexOf('*', starIndex + 1)) > -1)
					{
						if (Copyright_LorriVik_g3466._g3537(arguments[0], starIndex - 1) != '>')
						{
							isPointerElement = true;

							break;
						}
					}
				}
				else
				{
					isPointerElement = _g1083._g1088(arguments[0], '*');
				}

				var elementType = arguments[0].Trim().TrimEnd('*', ' ');

				var nestedRank = 0;

				if (elementType.Contains("array<"))
				{
					if (App._g58)
						return;

					_g1390(ref elementType);

					if (_g1083._g1088(elementType, ']'))
					{
						var openBracket = _g410._g428(elementType, elementType.Length - 1);

						if (openBracket > -1)
						{
							nestedRank = 1;
							elementType = elementType.Substring(0, openBracket).TrimEnd('*', ' ');
						}
					}
				}

				// The rank is the nested rank plus the value _g3313._g3340 reads from the second
				// argument, or plus 1 when there is no second argument.
				var rank = nestedRank;

				if (arguments.Length == 2)
				{
					rank += _g3313._g3340(arguments[1].Trim());
				}
				else
				{
					rank++;
				}

				var isReference = false;

				var closeAngle = _g410._g440(line, openAngle);

				// rest is the text after the type with leading '*' removed. A leading & marks a
				// reference, and the text is joined back with one space unless it starts with ')'.
				var rest = line.Substring(closeAngle + 1).TrimStart('*', ' ');

				if (rest.Trim().Length > 0)
				{
					if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(rest, 0, "::", true, true, true) || Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(rest, 0, ">", true, true, true))
					{
						line = line.Substring(0, closeAngle + 1) + rest;
					}
					else
					{
						if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(rest, 0, '&', true))
						{
							rest = rest.TrimStart('&', ' ');
							isReference = true;
						}

						if (_g1083._g1087(rest, ')'))
							line = line.Substring(0, closeAngle + 1) + rest;
						else
							line = line.Substring(0, closeAngle + 1) + " " + rest;
					}
				}

				// A pointer element keeps one '*' per rank; otherwise one level is expressed by
				// the brackets, so an int of rank 2 gets one '*' plus [].
				var brackets = "[]";
				var pointerCount = isPointerElement ? rank : rank - 1;
				var pointers = Copyright_LorriVik_g3466._g3543(pointerCount, "*");
				var variableName = _g3047._g3057(line.Substring(closeAngle + 1).TrimStart('*', ' '), 0);

				if (variableName.Length == 0 && Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, closeAngle + 1, Copyright_LorriVik_g1356 + "::", true, true, true))
				{
					var nameStart = _g1083._g1094(line, Copyright_LorriVik_g1356) + Copyright_LorriVik_g1356.Length + "::".Length;
					var memberName = _g3047._g3057(line, nameStart).TrimStart('*', ' ');

					variableName = Copyright_LorriVik_g1356 + "::" + memberName;
				}

				// With no variable name, the type becomes the element, its stars and [].
				if (variableName.Length == 0)
				{
					line = _g1083._g1085(line, index, 1 + closeAngle - index, elementType + pointers + brackets);
				}
				else
				{
					var nameIndex = _g1083._g1094(line, variableName, closeAngle + 1);
					var nameEnd = nameIndex + variableName.Length;
					var afterName = Copyright_LorriVik_g3466._g3535(line, nameEnd);

					// A name followed by (, [ or { gets a pointer-only type: the element plus
					// pointerCount + 1 stars, spaced by the pointer-spacing helper, with the space
					// before the name then removed.
					if (afterName == '(' || afterName == '[' || afterName == '{')
					{
						var pointerType = Copyright_LorriVik_g1336(Copyright_LorriVik_g3466._g3543(pointerCount + 1, "*"));

						line = _g1083._g1085(line, index, 1 + closeAngle - index, elementType + pointerType);
						line = Copyright_LorriVik_g3466._g3513(line, elementType + pointerType + " ", elementType + pointerType, true, false, true);

						continue;
					}

					// Otherwise the brackets go after the name and the stars before it, with &
					// before those for a reference, and the array<...> text becomes the element
					// type. Inserting at nameEnd first keeps nameIndex valid. Example: array<int>
					// a; becomes int a[];.
					line = line.Insert(nameEnd, brackets);
					line = line.Insert(nameIndex, pointers);

					if (isReference)
						line = line.Insert(nameIndex, "&");

					line = _g1083._g1085(line, index, 1 + closeAngle - index, elementType);
				}
			}
		}
	}

	/// <summary>
	/// Converts new array&lt;...&gt; expressions, after first turning std::string* and
	/// std::wstring* into the plain types; expressions with more than two type arguments are
	/// skipped. With option _g1453 they become std::vector. A {...} directly after becomes ()
	/// unless its contents pass the check. A (n) at the end of a line whose next line starts with {
	/// is dropped on auto and return lines, while on other lines the new expression is cut off. A
	/// (n) followed by {} loses the braces, and one followed by a non-empty brace list keeps only
	/// the list. Example: auto v = new array&lt;int&gt;(5); becomes auto v =
	/// std::vector&lt;int&gt;(5);.
	/// </summary>
	private static void ConvertNewArrays(ref string line, List<string> lines, int lineIndex)
	{
		line = Copyright_LorriVik_g3466._g3514(line, "std::string*", "std::string", true, true);
		line = Copyright_LorriVik_g3466._g3514(line, "std::wstring*", "std::wstring", true, true);

		var index = -1;

		while ((index = Copyright_LorriVik_g3466._g3520(line, "new array", index + 1, true)) > -1)
		{
			if (App._g58)
				return;

			var keywordLength = "new array".Length;
			var afterKeyword = index + keywordLength;

			if (afterKeyword == line.Length || Copyright_LorriVik_g3466._g3535(line, afterKeyword) != '<')
				continue;

			var openAngle = line.IndexOf('<', afterKeyword);
			var closeAngle = _g410._g440(line, openAngle);

			if (closeAngle == -1)
				return;

			var typeArguments = _g410.Copyright_LorriVik_g416(line, openAngle, closeAngle);

			if (typeArguments.Length == 0)
				return;

			var arguments = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(typeArguments, ',', false);

			if (arguments.Length > 2)
				continue;

			if (Options._g1402._g1453)
			{
				if (closeAngle + 1 < line.Length)
				{
					var nextChar = Copyright_LorriVik_g3466._g3535(line, closeAngle + 1);

					if (nextChar == '{')
					{
						var openBrace = line.IndexOf('{', closeAngle + 1);
						var closeBrace = _g410._g418(line, openBrace);

						if (closeBrace > -1 && !Copyright_LorriVik_g3466.Copyright_LorriVik_g3506(_g410.Copyright_LorriVik_g416(line, openBrace, closeBrace), "{},"))
							line = _g1083._g1085(line, openBrace, 1 + closeBrace - openBrace, "()");
					}
					else if (nextChar == '(')
					{
						var openParen = line.IndexOf('(', closeAngle + 1);
						var closeParen = _g410._g418(line, openParen);

						if (closeParen + 1 == line.Length)
						{
							if (lineIndex + 1 < lines.Count && Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(lines[lineIndex + 1], 0, '{', true))
							{
								if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, 0, "auto ", true, true, true) || line.Substring(0, index).Trim() == "return")
								{
									line = line.Remove(openParen, 1 + closeParen - openParen);

									int rank;
									if (arguments.Length > 1 && int.TryParse(arguments[1].Trim(), out rank))
									{
										var vectorType = Copyright_LorriVik_g3466._g3543(rank, "std::vector<") + arguments[0].Trim() + Copyright_LorriVik_g3466._g3543(rank, ">");

										line = _g1083._g1085(line, index, 1 + closeAngle - index, vectorType);

										continue;
									}

									line = _g1083._g1085(line, index, keywordLength, "std::vector");

									continue;
								}

								// line.Remove(index) drops everything from new to the end of the
								// line.
								line = line.Remove(index);

								continue;
							}
						}
						else if (closeParen > -1 && Copyright_LorriVik_g3466._g3535(line, closeParen + 1) == '{')
						{
							var openBrace = line.IndexOf('{', closeParen + 1);
							var closeBrace = _g410._g418(line, openBrace);

							if (closeBrace > -1)
							{
								if (_g410.Copyright_LorriVik_g416(line, openBrace, closeBrace).Length == 0)
								{
									line = line.Remove(openBrace, 1 + closeBrace - openBrace);

									if (openBrace > 0 && line[openBrace - 1] == ' ')
										line = line.Remove(openBrace - 1, 1);

									line = _g1083._g1085(line, index, keywordLength, "std::vector");

									continue;
								}
								else
								{
									line = line.Remove(index, openBrace - index);

									continue;
								}
							}
						}
					}
				}

				if (arguments.Length == 1)
				{
					line = _g1083._g1085(line, index, keywordLength, "std::vector");
				}
				else
				{
					int rank;
					if (int.TryParse(arguments[1].Trim(), out rank))
					{
						var vectorType = Copyright_LorriVik_g3466._g3543(rank, "std::vector<") + arguments[0].Trim() + Copyright_LorriVik_g3466._g3543(rank, ">");

						line = _g1083._g1085(line, index, 1 + closeAngle - index, vectorType);
					}
					else
					{
						line = _g1083._g1085(line, index, keywordLength, "std::vector");
					}
				}
			}
			else
			{
				// Raw mode: new array<int>(5) becomes new int[5], and new array<int, 2>(3, 4)
				// becomes new int[3][4]; without sizes, each dimension of the rank gives []. When
				// '[' follows the expression, the new dimensions go after the last bracket group
				// there, and the expression becomes new plus the element type.
				var elementType = arguments[0].Trim().TrimEnd('*', ' ');
				string dimensions;
				int end;

				if (closeAngle + 1 < line.Length && Copyright_LorriVik_g3466._g3535(line, closeAngle + 1) == '(')
				{
					var openParen = Copyright_LorriVik_g3466._g3519(line, '(', closeAngle);
					var sizes = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(_g410.Copyright_LorriVik_g416(line, openParen), ',', false);

					dimensions = "[";

					for (var i = 0; i < sizes.Length; i++)
					{
						if (i > 0)
							dimensions += "][";

						dimensions += sizes[i].Trim();
					}

					dimensions += "]";
					end = _g410._g418(line, openParen);
				}
				else
				{
					var parts = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(typeArguments, ',', false);

					if (parts.Length == 1)
					{
						dimensions = "[]";
					}
					else
					{
						var rank = _g3313._g3340(parts[1].Trim());

						if (rank > 0)
							dimensions = Copyright_LorriVik_g3466._g3543(rank, "[]");
						else
							dimensions = "[]";
					}

					end = closeAngle;
				}

				if (Copyright_LorriVik_g3466._g3535(line, end + 1) == '[')
				{
					var openBracket = line.IndexOf('[', end + 1);
					var lastBracket = _g410._g438(line, openBracket);

					line = line.Insert(lastBracket + 1, dimensions);
					line = _g1083._g1085(line, index, 1 + end - index, "new " + elementType);
				}
				else
				{
					line = _g1083._g1085(line, index, 1 + end - index, "new " + elementType + dimensions);
				}
			}
		}
	}

	/// <summary>
	/// Rewrites the result test of an index-of call for npos positions. In C# mode a trailing
	/// StringComparison.Ordinal argument is dropped first. A following found test such as &gt; -1
	/// or &gt;= 0 becomes != std::wstring::npos, and a not-found test such as == -1 or &lt; 0
	/// becomes == std::wstring::npos. Example: s.IndexOf(t) &gt;= 0 becomes s.IndexOf(t) !=
	/// std::wstring::npos. Without such a test, (int) is inserted at start, and start and end move
	/// by its 5 characters.
	/// </summary>
	public static void _g1392(ref string line, ref int start, ref int end)
	{
		var openParen = line.IndexOf('(', end);
		var closeParen = _g410._g418(line, openParen);

		if (closeParen > -1 && closeParen <= line.Length - 1)
		{
			if (App._g22)
			{
				var arguments = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(_g410.Copyright_LorriVik_g416(line, openParen, closeParen), ',', false);

				if (arguments.Length == 2)
				{
					if (arguments[1].Trim() == "StringComparison.Ordinal" || arguments[1].Trim() == "System.StringComparison.Ordinal")
					{
						line = _g1083._g1085(line, openParen + 1, closeParen - openParen - 1, arguments[0].Trim());

						// closeParen is found again because dropping the argument shortened the
						// span.
						closeParen = _g410._g418(line, openParen);
					}
				}
				else if (arguments.Length == 3)
				{
					if (arguments[2].Trim() == "StringComparison.Ordinal" || arguments[2].Trim() == "System.StringComparison.Ordinal")
					{
						line = _g1083._g1085(line, openParen + 1, closeParen - openParen - 1, arguments[0].Trim() + ", " + arguments[1].Trim());

						closeParen = _g410._g418(line, openParen);
					}
				}
			}

			var rest = line.Substring(closeParen + 1).TrimStart();

			foreach (var comparison in FoundComparisons)
			{
				if (_g1083._g1089(rest, comparison))
				{
					var comparisonIndex = _g1083._g1094(line, comparison, end);

					line = _g1083._g1085(line, comparisonIndex, comparison.Length, "!= std::wstring::npos");

					return;
				}
			}

			foreach (var comparison in NotFoundComparisons)
			{
				if (_g1083._g1089(rest, comparison))
				{
					var comparisonIndex = _g1083._g1094(line, comparison, end);

					line = _g1083._g1085(line, comparisonIndex, comparison.Length, "== std::wstring::npos");

					return;
				}
			}
		}

		line = line.Insert(start, "(int)");

		start += "(int)".Length;
		end += "(int)".Length;
	}

	/// <summary>
	/// For a loop condition ending in .MoveNext()), or .hasNext()) in Java mode, produces an
	/// increment statement for the iterator named between the first '(' and the call. Example:
	/// while (it.MoveNext()) gives a new line, one step deeper, holding it++;. increment stays
	/// empty otherwise, or when the iterator is not a plain name.
	/// </summary>
	public static void _g1393(string line, out string increment)
	{
		increment = "";
		string methodName;

		if (App._g17)
			methodName = "hasNext";
		else
			methodName = "MoveNext";

		if (_g1083.Copyright_LorriVik_g1091(line, "." + methodName + "())"))
		{
			var methodIndex = _g1083.Copyright_LorriVik_g1096(line, "." + methodName);
			var openParen = line.IndexOf('(');
			var iterator = line.Substring(openParen + 1, methodIndex - openParen - 1).Trim();

			if (_g3047._g3052(iterator))
				increment = "\r\n" + Copyright_LorriVik_g3466._g3488(line) + _g4208._g4220 + iterator + "++;";
		}
	}

	/// <summary>
	/// Judges the expression by its inferred kind, using the overload below.
	/// </summary>
	public static bool _g1394(string expression)
	{
		return _g1394(_g3930._g4014(expression));
	}

	/// <summary>
	/// True for char and boolean, and for the kinds _g3930._g3999 accepts except decimal.
	/// </summary>
	public static bool _g1394(Copyright_LorriVik_g446 type)
	{
		switch (type)
		{
			case Copyright_LorriVik_g446.Char:
			case Copyright_LorriVik_g446.Boolean:
			{
				return true;
			}
		}

		if (_g3930._g3999(type))
		{
			if (type == Copyright_LorriVik_g446.Decimal)
				return false;

			return true;
		}

		return false;
	}

	/// <summary>
	/// Replaces a null test with a call to methodName: with a method named M, s == nullptr becomes
	/// s.M() and s != nullptr becomes !s.M(), with start and end moved by one for the inserted '!'.
	/// Only the spaced == form is matched, while != accepts both spacings. Returns whether anything
	/// changed.
	/// </summary>
	public static bool _g1395(ref string line, ref int start, ref int end, string methodName)
	{
		if (end < line.Length)
		{
			var nextChar = Copyright_LorriVik_g3466._g3535(line, end);

			if (nextChar == '=')
			{
				if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, end, "== nullptr", true, true, true))
				{
					var nullEnd = _g1083._g1094(line, "nullptr", end) + "nullptr".Length;

					line = _g1083._g1085(line, end, nullEnd - end, "." + methodName + "()");

					return true;
				}
			}
			else if (nextChar == '!')
			{
				if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, end, "!= nullptr", true, true, true) || Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, end, "!=nullptr", true, true, true))
				{
					var nullEnd = _g1083._g1094(line, "nullptr", end) + "nullptr".Length;

					line = _g1083._g1085(line, end, nullEnd - end, "." + methodName + "()");
					line = line.Insert(start, "!");

					start++;
					end++;

					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Rewrites tests on an optional or any value: x == nullptr becomes !x.has_value() and x !=
	/// nullptr becomes x.has_value(), and both return true. An == or != against an operand whose
	/// type takes a '*' suffix becomes a typeid check plus a std::any_cast comparison on obj,
	/// through std::shared_ptr in that mode; these rewrites return false.
	/// </summary>
	public static bool Copyright_LorriVik_g1396(ref string line, ref int start, ref int end)
	{
		if (end < line.Length)
		{
			var nextChar = Copyright_LorriVik_g3466._g3535(line, end);

			if (nextChar == '=')
			{
				if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, end, "== nullptr", true, true, true))
				{
					var nullEnd = _g1083._g1094(line, "nullptr", end) + "nullptr".Length;

					line = _g1083._g1085(line, end, nullEnd - end, ".has_value()");

					line = line.Insert(start, "!");

					start++;
					end++;

					return true;
				}

				var equalsIndex = line.IndexOf('=', end);

				if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, equalsIndex, "==", false, true, true))
				{
					var operandStart = equalsIndex + "==".Length;

					var operand = Copyright_LorriVik_g3641._g3704(line, operandStart, _g3639.None);

					if (operand.Length > 0 && _g3930._g148(operand, out var operandType, out var operandGeneric, out var operandArray, false, false))
					{
						if (_g1337(operandType, false) == "*")
						{
							var operandEnd = _g1083._g1094(line, operand, operandStart) + operand.Length;
							var fullType = operandType + operandGeneric + operandArray;

							if (Options._g1402._g1463)
								line = _g1083._g1085(line, start, operandEnd - start, "obj.type() == typeid(std::shared_ptr<" + fullType + ">) && std::any_cast<std::shared_ptr<" + fullType + ">>(obj) == " + operand);
							else
								line = _g1083._g1085(line, start, operandEnd - start, "obj.type() == typeid(" + fullType + ") && std::any_cast<" + fullType + ">(obj) == " + operand);
						}
					}
				}
			}
			else if (nextChar == '!')
			{
				if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, end, "!= nullptr", true, true, true))
				{
					var nullEnd = _g1083._g1094(line, "nullptr", end) + "nullptr".Length;

					line = _g1083._g1085(line, end, nullEnd - end, ".has_value()");

					return true;
				}

				var notIndex = line.IndexOf('!', end);

				if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, notIndex, "!=", false, true, true))
				{
					var operandStart = notIndex + "!=".Length;

					var operand = Copyright_LorriVik_g3641._g3704(line, operandStart, _g3639.None);

					if (operand.Length > 0 && _g3930._g148(operand, out var operandType, out var operandGeneric, out var operandArray, false, false))
					{
						if (_g1337(operandType, false) == "*")
						{
							var operandEnd = _g1083._g1094(line, operand, operandStart) + operand.Length;
							var fullType = operandType + operandGeneric + operandArray;

							if (Options._g1402._g1463)
								line = _g1083._g1085(line, start, operandEnd - start, "obj.type() != typeid(std::shared_ptr<" + fullType + ">) || std::any_cast<std::shared_ptr<" + fullType + ">>(obj) != " + operand);
							else
								line = _g1083._g1085(line, start, operandEnd - start, "obj.type() != typeid(" + fullType + ") || std::any_cast<" + fullType + ">(obj) != " + operand);
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// True for a std:: type with generic arguments, except std::shared_ptr in shared_ptr mode.
	/// </summary>
	public static bool _g1397(string type, string genericArguments)
	{
		if (genericArguments.Length > 0 && _g1083._g1089(type, "std::"))
		{
			if (!Options._g1402._g1463 || !_g1083._g1089(type, "std::shared_ptr"))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Builds a parameter type. A trailing '*' is taken off, std::wstring counts as a string and
	/// other std generics as std types, and _g1355 decides const and reference. In shared_ptr mode
	/// a pointer becomes std::shared_ptr&lt;T&gt;, const when decided so. Otherwise the result is T
	/// followed by &amp;, or by * for a pointer. Example: std::wstring with option _g1429 on gives
	/// const std::wstring&amp;.
	/// </summary>
	public static string _g1398(string type)
	{
		var isPointer = _g1083._g1088(type, '*');

		type = type.TrimEnd('*', ' ');

		var isWString = type == "std::wstring";

		Copyright_LorriVik_g3641._g3680(type, out var baseType, out var genericArguments, out _);
		var isStdType = !isWString && _g1397(baseType, genericArguments);

		_g1355(type, isWString, isStdType, false, false, true, false, out var isConst, out var isReference);

		if (isPointer && Options._g1402._g1463)
			return (isConst ? "const " : "") + "std::shared_ptr<" + type + ">";

		return (isConst ? "const " : "") + type + (isReference ? "&" : isPointer ? "*" : "");
	}

	/// <summary>
	/// True for the characters B, X, b, d, o and x; false for every other character.
	/// </summary>
	public static bool _g1399(char prefix)
	{
		switch (prefix)
		{
			case 'B':
			case 'X':
			case 'b':
			case 'd':
			case 'o':
			case 'x':
			{
				return true;
			}

			default:
			{
				return false;
			}
		}
	}
}
