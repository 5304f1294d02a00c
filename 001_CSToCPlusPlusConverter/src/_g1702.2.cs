/*
 * Rewrites single lines of translated C# or VB.NET text into C++ form, editing the line passed by
 * ref and sometimes other entries of the shared line list. _g1755 turns indexer getters, setters
 * and property declarations into operator [] definitions, and overwrites consumed lines in the
 * list with the text "ignore". The other methods are each given an identifier with its start and
 * end positions in the line, and rewrite the member access or call that follows it (or the call
 * around it) through _g3187 helpers. Some of them move start and end to stay in step when the line
 * length changes.
 */
namespace CSharpToCPlusPlus;
static partial class _g1702
{
	/// <summary>
	/// Handles three shapes in order: an out-of-line "::Indexer::get(" definition, an
	/// "::Indexer::set(" definition, and a line containing "property" with a '['; any other line
	/// returns unchanged.
	/// </summary>
	public static void _g1755(ref string line, System.Collections.Generic.List<string> lines, int lineIndex)
	{
		int getIndex = Copyright_LorriVik_g3376._g3422(line, "::Indexer::get(", 0, false, true);
		int bracketIndex, nameIndex;
		if (getIndex > -1)
		{
			// The class name is read from the text just before "::Indexer::get(" and is used to
			// find this class's matching setter further down the list.
			string className = _g2950._g2957(line, getIndex - 1);
			int setterIndex;
			string returnType, returnedField;
			int getterOpenBrace, getterCloseBrace, getterLine;
			string getterText;
			int setterOpenBrace, setterCloseBrace;
			bool isTrivialSetter;
			int statementCount, setterLine;
			string setterText;
			int ignoreIndex;
			// The return type is rewritten and the setter is examined only when a
			// "::Indexer::set(" definition for the same class follows this line.
			if (_g549.Copyright_LorriVik_g556(lines, className + "::Indexer::set(", lineIndex + 1, false, false, out setterIndex, "", true))
			{
				returnType = _g2950._g2960(line, 0);
				if (returnType.Length > 0)
				{
					// The first two calls are given returnType followed by "* " or " *" together
					// with returnType + " ", and the third is given returnType + " " with the
					// result of _g1195._g1239("&"); running them in this order lets both pointer
					// spellings be handled before the third call sees the line.
					line = Copyright_LorriVik_g3376._g3418(line, returnType + "* ", returnType + " ", false, false, true);
					line = Copyright_LorriVik_g3376._g3418(line, returnType + " *", returnType + " ", false, false, true);
					line = Copyright_LorriVik_g3376._g3418(line, returnType + " ", returnType + _g1195._g1239("&"), false, false, true);
				}
				returnedField = "";
				if (_g549.Copyright_LorriVik_g556(lines, "{", lineIndex + 1, true, false, out getterOpenBrace, "", false))
				{
					// If several lines start with "return", the last one wins; Substring(6) drops
					// the keyword, so "return _items[index];" yields "_items[index]". A
					// close-brace result of -1 makes the loop run zero times.
					for (getterCloseBrace = _g549._g555(lines, getterOpenBrace), getterLine = getterOpenBrace + 1; getterLine < getterCloseBrace; getterLine++)
					{
						getterText = lines[getterLine].Trim();
						if (_g1010._g1014(getterText, "return"))
							returnedField = getterText.Substring(6).Trim().TrimEnd(';', ' ');
					}
				}
				// A setter is only judged trivial against a known returned expression, so with no
				// return line the setter is left alone.
				if (returnedField.Length > 0 && _g549.Copyright_LorriVik_g556(lines, "{", setterIndex + 1, true, false, out setterOpenBrace, "", false))
				{
					setterCloseBrace = _g549._g555(lines, setterOpenBrace);
					if (setterCloseBrace > -1)
					{
						isTrivialSetter = false;
						statementCount = 0;
						// The setter is trivial only if its single non-blank, non-comment line
						// equals the returned expression plus "=value;", after both sides pass
						// through the same _g1010 helper; a second statement resets the flag and
						// stops the scan.
						for (setterLine = setterOpenBrace + 1; setterLine < setterCloseBrace; setterLine++)
						{
							setterText = lines[setterLine].Trim();
							if (setterText.Length > 0 && !_g1010._g1014(setterText, "//"))
							{
								statementCount++;
								if (statementCount > 1)
								{
									isTrivialSetter = false;
									break;
								}
								if (_g1010.Copyright_LorriVik_g1011(setterText.Trim()) == _g1010.Copyright_LorriVik_g1011(returnedField) + ("=value;"))
									isTrivialSetter = true;
							}
						}
						if (isTrivialSetter)
						{
							// The whole setter, from its header line through its closing brace, is
							// overwritten with "ignore".
							for (ignoreIndex = setterIndex; ignoreIndex <= setterCloseBrace; ignoreIndex++)
								lines[ignoreIndex] = "ignore";
						}
					}
				}
			}
			line = Copyright_LorriVik_g3376._g3418(line, "::Indexer::get(", ("::operator []("), false, false, true);
			return;
		}
		else if (Copyright_LorriVik_g3376._g3422(line, "::Indexer::set(", 0, false, true) > -1)
		{
			// Reports _g418.CannotSpecifySeparateIndexerSetLogic and hands the line to _g549 with
			// its index.
			Copyright_LorriVik_g3131._g3154(_g418.CannotSpecifySeparateIndexerSetLogic);
			_g549.Copyright_LorriVik_g551(ref line, lines, lineIndex);
			return;
		}
		else if (Copyright_LorriVik_g3376._g3423(line, "property", 0, true) == -1)
			return;
		bracketIndex = line.IndexOf('[');
		// Lines without '[' are skipped, as are lines where _g352 reports the bracket for
		// _g350.Round or _g350.Angle.
		if (bracketIndex == -1 || _g352.Copyright_LorriVik_g371(line, bracketIndex, _g350.Round) || _g352.Copyright_LorriVik_g371(line, bracketIndex, _g350.Angle))
			return;
		nameIndex = Copyright_LorriVik_g3376._g3423(line, "Indexer[", 0, true);
		if (nameIndex == -1)
		{ //Need to find the property name by searching backwards
			string propertyName = _g2950.Copyright_LorriVik_g2956(line, bracketIndex - 1);
			if (propertyName.Length == 0)
				return;
			nameIndex = _g1010.Copyright_LorriVik_g1021(line, propertyName, bracketIndex);
		}
		bool hasSetter;
		string prefix, indexParameters;
		// A line holding '}' is turned into a pure declaration ending in "= 0;". The prefix keeps
		// everything before the name, minus trailing '*' and spaces and with "property " removed.
		// A "void set(" anywhere on the line selects the & suffix instead of a space.
		if (_g1010._g1013(line, '}'))
		{
			hasSetter = line.Contains("void set(");
			prefix = line.Substring(0, nameIndex).TrimEnd('*', ' ');
			prefix = Copyright_LorriVik_g3376._g3418(prefix, "property ", "", false, false, true);
			indexParameters = _g352._g358(line, bracketIndex);
			line = prefix + (hasSetter ? _g1195._g1239("&") : (" ")) + "operator [](" + indexParameters + ") = 0;";
			return;
		}
		string backingField = "";
		bool hasSet = false;
		string getterType = "";
		bool isPointer = false;
		string getterParameters = "";
		bool isDeclarationOnly = false;
		int getLineIndex;
		// Both " get(" and "*get(" are searched so that a pointer type written without a space is
		// still found; with no getter the method returns and leaves the line unchanged.
		if (_g549.Copyright_LorriVik_g556(lines, " get(", lineIndex + 1, false, false, out getLineIndex, "", false) || _g549.Copyright_LorriVik_g556(lines, "*get(", lineIndex + 1, false, false, out getLineIndex, "", false))
		{
			string getLineText = lines[getLineIndex].Trim();
			_g1195._g1294(ref getLineText);
			int getPosition = _g1010._g1019(getLineText, "get(");
			// parametersStart lands on the '(' after "get"; for "int get(int index)" getPosition
			// is 4 and parametersStart is 7.
			int parametersStart = getPosition + ("get").Length;
			getterParameters = _g352._g358(getLineText, parametersStart);
			// getterType is everything before "get("; a trailing '*' is stripped and recorded in
			// isPointer so the suffix can restore it later.
			getterType = getLineText.Substring(0, getPosition).Trim();
			if (_g1010._g1013(getterType, '*'))
			{
				getterType = getterType.TrimEnd('*', ' ');
				isPointer = true;
			}
			lines[getLineIndex] = "ignore";
			// A getter ending in ';' has no body, which marks the whole indexer as
			// declaration-only.
			if (_g1010._g1013(getLineText, ';'))
			{
				isDeclarationOnly = true;
			}
			else
			{
				int getOpenBrace;
				if (_g549.Copyright_LorriVik_g556(lines, "{", getLineIndex + 1, true, false, out getOpenBrace, "", false))
				{
					// The getter header and braces become "ignore", but the body lines stay in
					// place, each passed through _g3452 with 4, so the body now belongs to the
					// operator [] header built below. The last line starting with "return" gives
					// the backing field.
					int getCloseBrace = _g549._g555(lines, getOpenBrace);
					lines[getLineIndex] = "ignore";
					lines[getOpenBrace] = "ignore";
					lines[getCloseBrace] = "ignore";
					for (int bodyLine = getOpenBrace + 1; bodyLine < getCloseBrace; bodyLine++)
					{
						string bodyText = lines[bodyLine];
						bodyText = Copyright_LorriVik_g3376._g3452(bodyText, 4);
						lines[bodyLine] = bodyText;
						if (Copyright_LorriVik_g3376._g3400(bodyText, 0, "return", true, true, true))
							backingField = bodyText.TrimStart().Substring(6).Trim().TrimEnd(';', ' ');
					}
				}
			}
		}
		else
			return;
		int setLineIndex;
		if (_g549.Copyright_LorriVik_g556(lines, "void set(", lineIndex + 1, false, false, out setLineIndex, "", false))
		{
			hasSet = true;
			string setLineText = lines[setLineIndex].TrimEnd();
			// A setter ending in ';' is a bodyless declaration; it is dropped and forces
			// declaration-only output.
			if (_g1010._g1013(setLineText, ';'))
			{
				isDeclarationOnly = true;
				lines[setLineIndex] = "ignore";
			}
			else
			{
				bool setterRemoved = false;
				int setOpenBrace;
				// The same single-statement test as the out-of-line case above, here against the
				// getter's backing field.
				if (backingField.Length > 0 && _g549.Copyright_LorriVik_g556(lines, "{", setLineIndex + 1, true, false, out setOpenBrace, "", false))
				{
					int setCloseBrace = _g549._g555(lines, setOpenBrace);
					if (setCloseBrace > -1)
					{
						bool isTrivial = false;
						int count = 0;
						for (int index = setOpenBrace + 1; index < setCloseBrace; index++)
						{
							string text = lines[index].Trim();
							if (text.Length > 0 && !_g1010._g1014(text, "//"))
							{
								count++;
								if (count > 1)
								{
									isTrivial = false;
									break;
								}
								if (_g1010.Copyright_LorriVik_g1011(text.Trim()) == _g1010.Copyright_LorriVik_g1011(backingField) + "=value;")
									isTrivial = true;
							}
						}
						if (isTrivial)
						{
							setterRemoved = true;
							for (int k = setLineIndex; k <= setCloseBrace; k++)
								lines[k] = "ignore";
						}
					}
				}
				// A setter that was not removed is passed to _g549, its line is rebuilt from the
				// _g3394 part of that line plus "set" through _g273._g282, and the separate-setter
				// message is reported.
				if (!setterRemoved)
				{
					_g549.Copyright_LorriVik_g551(ref setLineText, lines, setLineIndex);
					lines[setLineIndex] = _g273._g282(Copyright_LorriVik_g3376._g3394(lines[setLineIndex]) + "set");
					Copyright_LorriVik_g3131._g3154(_g418.CannotSpecifySeparateIndexerSetLogic);
				}
			}
		}
		string typeSuffix;
		// A setter takes priority over a pointer getter, so both together still give the & suffix.
		if (hasSet)
			typeSuffix = _g1195._g1239("&");
		else if (isPointer)
			typeSuffix = _g1195._g1239("*");
		else
			typeSuffix = (" ");
		// With getterType "int", no setter and parameters "int index", the text after the _g3394
		// part becomes "int operator [](int index)".
		line = Copyright_LorriVik_g3376._g3394(line) + getterType + typeSuffix + "operator [](" + getterParameters + ")";
		if (isDeclarationOnly)
		{
			// For declaration-only output a semicolon ends the header, and the property's own
			// braces (the first "{" after this line and its match) are overwritten with "ignore".
			line = line + ';';
			int openBrace;
			if (_g549.Copyright_LorriVik_g556(lines, "{", lineIndex + 1, false, false, out openBrace, "", true))
			{
				int closeBrace = _g549._g555(lines, openBrace);
				if (closeBrace > -1)
				{
					lines[openBrace] = "ignore";
					lines[closeBrace] = "ignore";
				}
			}
		}
	}
	/// <summary>
	/// Rewrites member access on a complex value through three _g3187._g3194 calls, then maps a
	/// static Complex function whose only argument is exactly this identifier onto its std
	/// function.
	/// </summary>
	public static void Copyright_LorriVik_g1756(ref string line, string identifier, ref int start, ref int end)
	{
		if (end >= line.Length)
			return;
		_g3187._g3194(ref line, identifier, "Imaginary", "std::imag", ref start, ref end);
		_g3187._g3194(ref line, identifier, "Real", "std::real", ref start, ref end);
		_g3187._g3194(ref line, identifier, "Phase", "std::arg", ref start, ref end);
		// Requires '(' right before the identifier and ')' right after it, so a call such as
		// Complex.Pow(a, b) does not qualify for argument a.
		if (start > 0 && Copyright_LorriVik_g3376._g3440(line, start - 1) == '(' && end < line.Length && Copyright_LorriVik_g3376._g3438(line, end) == ')')
		{
			int openParen = line.LastIndexOf('(', start);
			string callee = _g2950._g2957(line, openParen - 1);
			if (callee.Length > 0)
			{
				// The callee is located by searching backwards from just before the parenthesis,
				// so its position is known for the replacement.
				int calleeIndex = _g1010.Copyright_LorriVik_g1021(line, callee, openParen - 1);
				string replacement;
				switch (callee)
				{
				case "System.Numerics.Complex.Abs":
				case "Complex.Abs":
				case "std::complex.Abs":
					replacement = "std::abs";
					break;
				case "System.Numerics.Complex.Conjugate":
				case "Complex.Conjugate":
				case "std::complex.Conjugate":
					replacement = "std::conj";
					break;
				case "System.Numerics.Complex.Cos":
				case "Complex.Cos":
				case "std::complex.Cos":
					replacement = "std::cos";
					break;
				case "System.Numerics.Complex.Cosh":
				case "Complex.Cosh":
				case "std::complex.Cosh":
					replacement = "std::cosh";
					break;
				case "System.Numerics.Complex.Exp":
				case "Complex.Exp":
				case "std::complex.Exp":
					replacement = "std::exp";
					break;
				case "System.Numerics.Complex.Log":
				case "Complex.Log":
				case "std::complex.Log":
					replacement = "std::log";
					break;
				case "System.Numerics.Complex.Log10":
				case "Complex.Log10":
				case "std::complex.Log10":
					replacement = "std::log10";
					break;
				case "System.Numerics.Complex.Pow":
				case "Complex.Pow":
				case "std::complex.Pow":
					replacement = "std::pow";
					break;
				case "System.Numerics.Complex.Sin":
				case "Complex.Sin":
				case "std::complex.Sin":
					replacement = "std::sin";
					break;
				case "System.Numerics.Complex.Sinh":
				case "Complex.Sinh":
				case "std::complex.Sinh":
					replacement = "std::sinh";
					break;
				case "System.Numerics.Complex.Sqrt":
				case "Complex.Sqrt":
				case "std::complex.Sqrt":
					replacement = "std::sqrt";
					break;
				case "System.Numerics.Complex.Tan":
				case "Complex.Tan":
				case "std::complex.Tan":
					replacement = "std::tan";
					break;
				case "System.Numerics.Complex.Tanh":
				case "Complex.Tanh":
				case "std::complex.Tanh":
					replacement = "std::tanh";
					break;
				default:
					replacement = "";
					break;
				}
				if (replacement.Length > 0)
				{
					line = Copyright_LorriVik_g3376._g3417(line, calleeIndex, callee.Length, replacement);
					// start and end shift by the length change; "Complex.Abs" (11 characters)
					// becoming "std::abs" (8) moves both back by 3.
					int delta = replacement.Length - callee.Length;
					start = start + delta;
					end = end + delta;
				}
			}
		}
	}
	public static void _g1757(ref string line, string identifier, ref int start, ref int end)
	{
		if (_g3187._g3192(ref line, end, "GetType", "type", 0))
			return;
		if (Options.Copyright_LorriVik_g1306._g1333)
		{
			if (_g1195._g1300(ref line, ref start, ref end))
				return;
			if (App._g19)
			{ //VB.NET
				if (start > 0 && Copyright_LorriVik_g3376._g3440(line, start - 1) == '(')
				{
					int openParen = line.LastIndexOf('(', start - 1);
					string callee = _g2950._g2957(line, openParen - 1);
					if (callee.Length == 0)
						return;
					// DirectCast and CType are rewritten only when their arguments split on ','
					// into exactly two parts; the second part becomes the template type.
					if (callee == "DirectCast" || callee == "CType")
					{
						int closeParen = _g352._g360(line, openParen);
						if (closeParen > -1)
						{
							string arguments = _g352._g358(line, openParen, closeParen);
							if (arguments.Length > 0)
							{
								string[] parts = Copyright_LorriVik_g3376.Copyright_LorriVik_g3421(arguments, ',', false);
								if (parts.Length == 2)
								{
									int calleeIndex = _g1010.Copyright_LorriVik_g1021(line, callee, openParen - 1);
									// The replaced span runs from the callee name through the
									// closing parenthesis, so "CType(x, Integer)" becomes
									// "std::any_cast<Integer>(x)".
									line = Copyright_LorriVik_g3376._g3417(line, calleeIndex, 1 + closeParen - calleeIndex, "std::any_cast<" + parts[1].Trim() + ">(" + identifier + ")");
									return;
								}
							}
						}
					}
					else if (_g1010._g1014(callee, "Convert."))
					{
						string targetType;
						// Convert calls not listed here get an empty target type and are left
						// unchanged.
						switch (callee)
						{
						case "Convert.ToInt32":
							targetType = "int";
							break;
						case "Convert.ToInt64":
							targetType = "DaldaRoLong";
							break;
						case "Convert.ToInt16":
							targetType = "short";
							break;
						case "Convert.ToUInt32":
							targetType = "DaldaRoUnsignedInt";
							break;
						case "Convert.ToUInt64":
							targetType = "DaldaRoUnsignedLong";
							break;
						case "Convert.ToUInt16":
							targetType = "DaldaRoUnsignedShort";
							break;
						case "Convert.ToBoolean":
							targetType = "bool";
							break;
						case "Convert.ToString":
							targetType = "std::wstring";
							break;
						case "Convert.ToChar":
							targetType = "wchar_t";
							break;
						case "Convert.ToDouble":
							targetType = "double";
							break;
						case "Convert.ToSingle":
							targetType = "float";
							break;
						case "Convert.ToByte":
							targetType = "DaldaRoUnsignedChar";
							break;
						case "Convert.ToSByte":
							targetType = "DaldaRoSignedChar";
							break;
						default:
							targetType = "";
							break;
						}
						if (targetType.Length > 0)
						{
							int convertIndex = _g1010.Copyright_LorriVik_g1021(line, callee, openParen - 1);
							int convertClose = _g352._g360(line, openParen);
							// The whole Convert call, from its name through its closing
							// parenthesis, is replaced by an std::any_cast of the identifier.
							line = Copyright_LorriVik_g3376._g3417(line, convertIndex, 1 + convertClose - convertIndex, "std::any_cast<" + targetType + ">(" + identifier + ")");
							return;
						}
					}
				}
			}
			else if (App.Copyright_LorriVik_g16 && start > 0 && Copyright_LorriVik_g3376._g3440(line, start - 1) == '(' && end < line.Length && Copyright_LorriVik_g3376._g3438(line, end) == ')')
			{ //C#
				// The identifier must be the whole parenthesised operand of a static_cast, as in
				// "static_cast<int>(x)", which becomes "std::any_cast<int>(x)".
				int castParen = line.LastIndexOf('(', start - 1);
				if (castParen > 0 && Copyright_LorriVik_g3376._g3440(line, castParen - 1) == '>')
				{
					int angleClose = line.LastIndexOf('>', castParen - 1);
					int angleOpen = _g352._g383(line, angleClose);
					if (angleOpen > 0 && Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(line, angleOpen - 1, "static_cast", true, true, true))
					{
						string castType = _g352._g358(line, angleOpen, angleClose);
						if (castType.Length > 0)
						{
							int castIndex = _g1010.Copyright_LorriVik_g1021(line, "static_cast", angleOpen - 1);
							// The replaced span ends at the first ')' at or after the identifier's
							// end.
							int callClose = line.IndexOf(')', end);
							line = Copyright_LorriVik_g3376._g3417(line, castIndex, 1 + callClose - castIndex, "std::any_cast<" + castType + ">(" + identifier + ")");
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Tries GetHashCode first and tries Name only when that call returns false.
	/// </summary>
	public static void _g1758(ref string line, ref int start, ref int end)
	{
		if (_g3187._g3192(ref line, end, "GetHashCode", "hash_code", 0))
			return;
		_g3187.Copyright_LorriVik_g3191(ref line, end, "Name", "name()");
	}
	public static void _g1759(ref string line, string identifier, ref int start, ref int end)
	{
		if (Options._g828._g832)
		{
			// Only a line that consists entirely of the Dispose call matches: with a trailing
			// semicolon for C# and without one for VB.NET. start and end are recomputed to point
			// at the identifier in the new "delete" line.
			if (App.Copyright_LorriVik_g16 && line.Trim() == identifier + ".Dispose();")
			{
				line = Copyright_LorriVik_g3376._g3394(line) + "delete " + identifier + ';';
				start = _g1010._g1019(line, identifier);
				end = start + identifier.Length;
			}
			else if (App._g19 && line.Trim() == identifier + ".Dispose()")
			{
				line = Copyright_LorriVik_g3376._g3394(line) + "delete " + identifier + ';';
				start = _g1010._g1019(line, identifier);
				end = start + identifier.Length;
			}
		}
	}
	public static void _g1760(ref string line, string identifier, ref int start, ref int end)
	{
		// Message is tried before ToString(); both become calls to what().
		if (end >= line.Length)
			return;
		if (_g3187.Copyright_LorriVik_g3191(ref line, end, "Message", "what()"))
			return;
		_g3187.Copyright_LorriVik_g3191(ref line, end, "ToString()", "what()");
	}
	/// <summary>
	/// Handles text-builder members, returning after the first rewrite that applies.
	/// </summary>
	public static void Copyright_LorriVik_g1761(ref string line, string identifier, ref int start, ref int end)
	{
		if (end < line.Length && Copyright_LorriVik_g3376._g3400(line, end, ".Length", false, true, true))
		{
			// Length and Capacity are checked as ".Name" right at end and are handed to _g3187
			// with a setter name, a getter name and the position after the dot.
			_g3187.Copyright_LorriVik_g3196(ref line, "Length", "setLength", "length", end + 1);
			return;
		}
		if (_g3187.Copyright_LorriVik_g3191(ref line, end, "MaxCapacity", "maxCapacity()"))
			return;
		if (end < line.Length && Copyright_LorriVik_g3376._g3400(line, end, ".EnsureCapacity", false, true, true) && _g3187._g3192(ref line, end, "EnsureCapacity", "ensureCapacity", 1))
			return;
		if (end < line.Length && Copyright_LorriVik_g3376._g3400(line, end, ".Capacity", false, true, true))
		{
			_g3187.Copyright_LorriVik_g3196(ref line, "Capacity", "ensureCapacity", "capacity", end + 1);
			return;
		}
		if (_g3187._g3192(ref line, end, "Clear", "clear", 0))
			return;
		// ToString and AppendLine are each tried twice, with different final arguments to _g3192
		// (0 and 2 for ToString, 0 and 1 for AppendLine).
		if (_g3187._g3192(ref line, end, "ToString", "toString", 0))
			return;
		if (_g3187._g3192(ref line, end, "ToString", "toString", 2))
			return;
		if (_g3187._g3192(ref line, end, "Append", "append", 1))
			return;
		if (_g3187._g3192(ref line, end, "AppendLine", "appendLine", 0))
			return;
		if (_g3187._g3192(ref line, end, "AppendLine", "appendLine", 1))
			return;
		if (_g3187._g3192(ref line, end, "Remove", "remove", 2))
			return;
		if (_g3187._g3192(ref line, end, "Replace", "replace", 2))
			return;
		_g3187._g3192(ref line, end, "Insert", "insert", 2);
	}
}
