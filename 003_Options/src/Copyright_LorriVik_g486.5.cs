internal static partial class Copyright_LorriVik_g486
{
	public static bool _g583(ref string line, out bool isInitializerList, out string elementType, ref string typeName, string templateArguments)
	{
		isInitializerList = false;
		elementType = "";

		// Only when _g620._g708 accepts the bare name is typeName passed through _g3119 with the
		// qualified form, so the equality test below can match a name that was written without
		// "std::".
		if (_g620._g708("initializer_list"))
		{
			typeName = Copyright_LorriVik_g3076._g3119(typeName, "initializer_list", "std::initializer_list", true, true);
		}

		if (typeName == "std::initializer_list")
		{
			isInitializerList = true;

			if (App._g25)
			{
				// Under App._g25 the first argument is expected to begin with "Of ", and its three
				// characters are cut off. A shorter argument would make Substring throw.
				elementType = Copyright_LorriVik_g181._g187(templateArguments, 0).Substring("Of ".Length);
			}
			else
			{
				elementType = Copyright_LorriVik_g181._g187(templateArguments, 0);
			}

			string type = Copyright_LorriVik_g3021._g3037(_g3020.STLVector);
			// The qualified form is replaced first, so the later pass on the bare name can no
			// longer find "initializer_list" inside a "std::initializer_list" occurrence.
			line = line.Replace("std::initializer_list", type);
			line = Copyright_LorriVik_g3076._g3119(line, "initializer_list", type, true, true);
			typeName = type;

			return true;
		}

		return false;
	}

	public static bool _g584(ref string line, System.Collections.Generic.List<string> lines, int lineIndex)
	{
		int catchIndex;
		int tryIndex;

		catchIndex = Copyright_LorriVik_g3076._g3123(line, Copyright_LorriVik_g1096._g1148, 0, true);
		if (catchIndex > -1)
		{
			// The catchIndex > 0 test keeps the lookup at catchIndex - 1 from reading before the
			// start of the line.
			if (catchIndex > 0 && Copyright_LorriVik_g3076._g3140(line, catchIndex - 1) == ')')
			{
				tryIndex = _g1045.Copyright_LorriVik_g1051(lines, lineIndex);
				if (tryIndex > -1)
				{
					Copyright_LorriVik_g2656._g2679(_g374.FunctionTryBlock);
					// remove "try".
					_g1045._g1047(ref line, lines, lineIndex);

					// The first line after tryIndex that _g3300 returns is rewritten only if it
					// starts with _g1102. When _g3300 returns -1, nothing more is changed, but
					// true is still returned.
					int nextLineNumber = _g3245._g3300(lines, tryIndex + 1, true);
					if (nextLineNumber > -1 && Copyright_LorriVik_g3076._g3100(lines[nextLineNumber], 0, Copyright_LorriVik_g1096._g1102, true, true, true))
					{
						lines[nextLineNumber] = _g138._g147(lines[nextLineNumber]);
						_g1045._g1048(lines, nextLineNumber);
					}

					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Rewrites array-as-pointer uses of the identifier spanning [identifierStart, identifierEnd)
	/// into index form, or records PointerArithmeticOnArray when the use cannot be rewritten.
	/// Nothing happens when the identifier starts the line or is already followed by '['. The
	/// branches are tried in order: a '*' before the identifier, then ++/-- before it, then ++, --,
	/// +=, -= after it, then '=' after it, then '(' before it. Whenever text is rewritten,
	/// identifierStart and identifierEnd are moved to the identifier's new place.
	/// </summary>
	public static void _g585(ref string line, string identifier, ref int identifierStart, ref int identifierEnd)
	{
		if (identifierStart > 0)
		{
			char charBeforeIdStart;
			char charAfterIdEnd;

			charBeforeIdStart = Copyright_LorriVik_g3076._g3140(line, identifierStart - 1);
			charAfterIdEnd = Copyright_LorriVik_g3076._g3138(line, identifierEnd);

			if (charAfterIdEnd != '[')
			{
				if (charBeforeIdStart == '*')
				{
					string element;
					int asteriskIndex;
					int parenIndex, endParenIndex;

					asteriskIndex = line.LastIndexOf('*', identifierStart - 1);

					// pointer to an array
					if (asteriskIndex > 0 && Copyright_LorriVik_g3076._g3140(line, asteriskIndex - 1) == '(' && charAfterIdEnd == ')')
					{
						parenIndex = line.LastIndexOf('(', asteriskIndex - 1);
						endParenIndex = line.IndexOf(')', identifierEnd);

						if (App._g25)
						{
							// Characters are removed from the highest index down, so parenIndex
							// and asteriskIndex stay valid after each Remove. For "x=(*arr);" the
							// parenthesis is at 2, the asterisk at 3 and ')' at 7. The removals
							// give "x=(*arr;", then "x=(arr;", then "x=arr;", and the identifier
							// is then searched for again from index 2.
							line = line.Remove(endParenIndex, 1);
							line = line.Remove(asteriskIndex, 1);
							line = line.Remove(parenIndex, 1);

							identifierStart = _g3044._g3053(line, identifier, parenIndex);
							identifierEnd = identifierStart + identifier.Length;
							return;
						}

						// When _g2549._g2579 accepts the trimmed text before the '(', the whole
						// "*id)" span is replaced with _g3318(identifier) followed by "[0]",
						// instead of only stripping the parentheses.
						if (_g2549._g2579(line.Substring(0, parenIndex).Trim()))
						{
							element = _g3245._g3318(identifier) + "[0]";
							line = Copyright_LorriVik_g3076._g3117(line, asteriskIndex, identifierEnd - asteriskIndex, element);
							identifierStart = asteriskIndex;
							identifierEnd = identifierStart + identifier.Length;
							return;
						}

						line = line.Remove(endParenIndex, 1);
						line = line.Remove(asteriskIndex, 1);
						line = line.Remove(parenIndex, 1);

						identifierStart = _g3044._g3053(line, identifier, parenIndex);
						identifierEnd = identifierStart + identifier.Length;
					}
					else
					{
						// address of an array with an increment/decrement unary
						if (Copyright_LorriVik_g3076._g3100(line, identifierEnd, "++", false, true, true) || Copyright_LorriVik_g3076._g3100(line, identifierEnd, "--", false, true, true))
						{
							Copyright_LorriVik_g2656._g2679(_g374.PointerArithmeticOnArray);
						}
						else
						{
							// address of an array (remove the asterisk)
							element = _g3245._g3318(identifier) + "[0]";
							// The span runs from the asterisk up to identifierEnd, so "*arr"
							// becomes _g3318("arr") + "[0]". The end is then reset from the
							// identifier's length, not from the replaced text.
							line = Copyright_LorriVik_g3076._g3117(line, asteriskIndex, identifierEnd - asteriskIndex, element);
							identifierStart = asteriskIndex;
							identifierEnd = identifierStart + identifier.Length;
						}
					}
				}
				else if (charBeforeIdStart == '+' && Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(line, identifierStart - 1, "++", true, false, true))
				{
					Copyright_LorriVik_g2656._g2679(_g374.PointerArithmeticOnArray);
				}
				else if (charBeforeIdStart == '-' && Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(line, identifierStart - 1, "--", true, false, true))
				{
					Copyright_LorriVik_g2656._g2679(_g374.PointerArithmeticOnArray);
				}
				else if (charAfterIdEnd == '+' && Copyright_LorriVik_g3076._g3100(line, identifierEnd, "++", true, false, true))
				{
					Copyright_LorriVik_g2656._g2679(_g374.PointerArithmeticOnArray);
				}
				else if (charAfterIdEnd == '-' && Copyright_LorriVik_g3076._g3100(line, identifierEnd, "--", true, false, true))
				{
					Copyright_LorriVik_g2656._g2679(_g374.PointerArithmeticOnArray);
				}
				else if (charAfterIdEnd == '+' && Copyright_LorriVik_g3076._g3100(line, identifierEnd, "+=", true, false, true))
				{
					Copyright_LorriVik_g2656._g2679(_g374.PointerArithmeticOnArray);
				}
				else if (charAfterIdEnd == '-' && Copyright_LorriVik_g3076._g3100(line, identifierEnd, "-=", true, false, true))
				{
					Copyright_LorriVik_g2656._g2679(_g374.PointerArithmeticOnArray);
				}
				else if (charAfterIdEnd == '=')
				{
					// using p = p + i; or p = p - i;
					string text;

					// The two patterns below are written with no spaces, so they can match only if
					// the text returned by _g3045 has the same shape.
					text = _g3044._g3045(line);
					if (_g3044._g3048(text, identifier + "=" + identifier + "+"))
					{
						Copyright_LorriVik_g2656._g2679(_g374.PointerArithmeticOnArray);
					}
					else if (_g3044._g3048(text, identifier + "=" + identifier + "-"))
					{
						Copyright_LorriVik_g2656._g2679(_g374.PointerArithmeticOnArray);
					}
				}
				else if (charBeforeIdStart == '(')
				{
					int parenIndex2, asteriskIndex2, endParenIndex2;

					// using *(p + i)
					parenIndex2 = line.LastIndexOf('(', identifierStart - 1);
					if (parenIndex2 > 0 && Copyright_LorriVik_g3076._g3140(line, parenIndex2 - 1) == '*')
					{
						asteriskIndex2 = line.LastIndexOf('*', parenIndex2 - 1);
						endParenIndex2 = Copyright_LorriVik_g181._g189(line, parenIndex2);
						if (endParenIndex2 > -1)
						{
							if (charAfterIdEnd == '+')
							{
								int plusIndex;
								string indexString;

								plusIndex = line.IndexOf('+', identifierEnd);
								indexString = line.Substring(plusIndex + 1, endParenIndex2 - plusIndex - 1).Trim();
								line = Copyright_LorriVik_g3076._g3117(line, asteriskIndex2, 1 + endParenIndex2 - asteriskIndex2, identifier + "[" + indexString + "]");

								identifierStart = asteriskIndex2;
								identifierEnd = identifierStart + identifier.Length;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Removes the parentheses around a declarator such as "int(x);" when the text before the first
	/// '(' is accepted as a type. It acts only on the first '(' of a line that _g3047 accepts with
	/// ';', and only when the matching ')' is followed by ';' or '='. For "int(*p);" the
	/// parentheses are dropped to give "int*p;", and a space is then inserted so the result is "int
	/// *p;".
	/// </summary>
	public static void Copyright_LorriVik_g586(ref string line, bool checkNames)
	{
		if (_g3044._g3047(line, ';'))
		{
			int openParenIndex;
			int closeParenIndex;

			// remove an initialization with parentheses
			openParenIndex = line.IndexOf('(');
			if (openParenIndex > -1)
			{
				closeParenIndex = Copyright_LorriVik_g181._g189(line, openParenIndex);
				if (closeParenIndex > -1)
				{
					char charAfterCloseParen;

					charAfterCloseParen = Copyright_LorriVik_g3076._g3138(line, closeParenIndex + 1);
					if (charAfterCloseParen == ';' || charAfterCloseParen == '=')
					{
						int genericEndQuoteIndex;
						string type;
						int genericKind;

						// The type is everything before the first '('. A type equal to
						// _g4014._g4015._g2869() stops the method with no change.
						type = line.Substring(0, openParenIndex).Trim();
						if (type == _g4014._g4015._g2869())
						{
							return;
						}

						if (_g3044._g3047(type, '>'))
						{
							// A trailing "<...>" is split off. Its start comes from _g212 scanning
							// back from the last character, the tail sets genericKind, and the
							// base name keeps only the text before it. TrimEnd with an empty array
							// trims whitespace, and an unmatched '>' ends the method.
							genericEndQuoteIndex = Copyright_LorriVik_g181._g212(type, type.Length - 1);
							if (genericEndQuoteIndex == -1)
							{
								return;
							}

							genericKind = _g2288._g2297(type.Substring(genericEndQuoteIndex));
							type = type.Substring(0, genericEndQuoteIndex).TrimEnd(System.Array.Empty<char>());
						}
						else
						{
							genericKind = -1;
						}

						// A non-generic type qualifies when _g3576 does not return _g3572.
						// Otherwise, generic or not, it qualifies when _g3171 finds an entry for
						// the name and kind.
						if ((genericKind == -1 && _g3505.Copyright_LorriVik_g3576(type) != _g3571.Copyright_LorriVik_g3572) || Copyright_LorriVik_g4136._g4015.Copyright_LorriVik_g3171(type, genericKind) != null)
						{
							string name;

							name = Copyright_LorriVik_g181._g187(line, openParenIndex, closeParenIndex);
							// The declarator text loses leading '*' and spaces, so "*p" is checked
							// as "p". The parentheses are still removed from the original line.
							name = name.TrimStart(new char[] { '*', ' ' });
							if (_g3044._g3047(name, ']'))
							{
								// int arr[2](5);
								int openBrackIndex;

								// For a declarator ending in ']', the bracket part is cut off
								// using the index _g199 returns for the last character. An
								// unmatched ']' aborts the rewrite.
								openBrackIndex = Copyright_LorriVik_g181._g199(name, name.Length - 1);
								if (openBrackIndex == -1)
								{
									return;
								}
								name = name.Substring(0, openBrackIndex).TrimEnd(System.Array.Empty<char>());
							}

							// it's not a method call using a global identifier
							if (name.Replace("::", ".").Replace("->", ".").IndexOf('.') == -1)
							{
								if (Copyright_LorriVik_g2356.Copyright_LorriVik_g2361(name))
								{
									if (!checkNames || !Copyright_LorriVik_g4136._g4015._g3192(name) && !Copyright_LorriVik_g4136._g4015._g3197(name))
									{
										// The close parenthesis is removed before the open one, so
										// openParenIndex still points at the right character.
										// After both removals, that index holds the first
										// character that was inside the parentheses.
										line = line.Remove(closeParenIndex, 1);
										line = line.Remove(openParenIndex, 1);

										// complex types will need a space
										if (line[openParenIndex] != ' ')
										{
											line = line.Insert(openParenIndex, " ");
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
	/// Returns true and records DecompositionDeclaration when the line starts with _g1098 followed
	/// by a bracketed list and then '='. The line itself is never modified.
	/// </summary>
	public static bool _g587(ref string line)
	{
		int startIndex;
		int openBrackIndex;
		int closeBrackIndex;

		if (Copyright_LorriVik_g3076._g3100(line, 0, Copyright_LorriVik_g1096._g1098, true, true, true))
		{
			startIndex = _g3044._g3053(line, Copyright_LorriVik_g1096._g1098) + Copyright_LorriVik_g1096._g1098.Length;
			if (Copyright_LorriVik_g3076._g3138(line, startIndex) == '[')
			{
				openBrackIndex = line.IndexOf('[', startIndex);
				closeBrackIndex = Copyright_LorriVik_g181._g189(line, openBrackIndex);
				// The length test ensures there is at least one character after the ']' before it
				// is checked for '='.
				if (closeBrackIndex > -1 && closeBrackIndex + 1 < line.Length)
				{
					if (Copyright_LorriVik_g3076._g3138(line, closeBrackIndex + 1) == '=')
					{
						// structured bindings
						Copyright_LorriVik_g2656._g2679(_g374.DecompositionDeclaration);
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Moves each type block found in the lines after startLine to a position before startLine, and
	/// returns whether any block was moved. Each moved block keeps its order and is re-indented to
	/// startLine's leading whitespace. Its original lines stay in place as "ignore", which keeps
	/// every later index valid during the scan.
	/// </summary>
	public static bool _g588(System.Collections.Generic.List<string> lines, int startLine)
	{
		bool changed;
		string leadingWhiteSpace;

		changed = false;
		leadingWhiteSpace = Copyright_LorriVik_g3076._g3094(lines[startLine]);

		System.Collections.Generic.List<string> declarations;
		declarations = new System.Collections.Generic.List<string>();

		_g173 excludeLines;
		excludeLines = new _g173();

		for (int i = startLine + 1; i < lines.Count; i++)
		{
			string line;

			line = lines[i];
			// Lines that start with _g138._g139 are skipped whole. Other lines have any comment
			// split off before they are classified.
			if (!Copyright_LorriVik_g3076._g3100(line, 0, _g138._g139, true, true, true))
			{
				string onlyComment;

				_g138._g145(ref line, out onlyComment);

				bool leaveLoop;
				// excludeLines can skip a line or, through leaveLoop, end the scan early. Lines
				// after the break are never examined.
				if (excludeLines._g177(line.Trim(), out leaveLoop))
				{
					if (leaveLoop)
					{
						break;
					}
					continue;
				}

				int lineNumber;

				if (_g1045._g1050(line, lines, i, out lineNumber))
				{
					bool isStruct;
					bool isUnion;
					bool isClass;
					bool isNamed;
					string hashRemoved;
					int endBraceLine;

					// The four kinds are exclusive: each test runs only when the ones before it
					// failed, so a line is classified once.
					isStruct = _g620._g657(line);
					isClass = !isStruct && _g620.Copyright_LorriVik_g656(line);
					isUnion = !isStruct && !isClass && _g620._g632(line);
					isNamed = !isStruct && !isClass && !isUnion && _g620._g660(line);

					if (isStruct || isClass || isUnion || isNamed)
					{
						// get the end line for this type
						endBraceLine = _g1045.Copyright_LorriVik_g1051(lines, lineNumber);
						if (endBraceLine > -1)
						{
							// When the closing line has no ';', the type's name is prefixed to the
							// line after the closing brace, keeping that line's own indentation.
							// This assumes a line exists at endBraceLine + 1.
							if (_g3044._g3047(lines[endBraceLine].TrimEnd(new char[] { '\r' }), ';') == false)
							{
								string name;

								if (isStruct)
								{
									name = _g620._g658(line, Copyright_LorriVik_g1096.Copyright_LorriVik_g1141);
								}
								else if (isClass)
								{
									name = _g620._g658(line, Copyright_LorriVik_g1096._g1103);
								}
								else if (isUnion)
								{
									name = _g620._g658(line, Copyright_LorriVik_g1096._g1110);
								}
								else if (isNamed)
								{
									name = _g620._g658(line, "union");
								}
								else
								{
									return changed;
								}

								lines[endBraceLine + 1] = Copyright_LorriVik_g3076._g3094(lines[endBraceLine + 1]) + name + " " + lines[endBraceLine + 1].TrimStart(System.Array.Empty<char>());
							}

							hashRemoved = Copyright_LorriVik_g3076._g3094(line);
							changed = true;

							for (int j = i; j <= endBraceLine; j++)
							{
								string s;

								s = lines[j];
								// hashRemoved is the type line's own indentation. _g3150 is given
								// it together with startLine's indentation for each copied line.
								s = Copyright_LorriVik_g3076._g3150(s, hashRemoved, leadingWhiteSpace);

								declarations.Add(s);
								lines[j] = "ignore";
							}
						}
					}
				}
			}
		}

		if (changed)
		{
			int insertLine;

			insertLine = 0;
			for (int i = 0; i < declarations.Count; i++)
			{
				// Blocks are inserted at startLine onward in the order they were found. The line
				// that was at startLine, and every later line, shifts down by declarations.Count.
				lines.Insert(startLine + insertLine, declarations[i]);
				insertLine++;
			}
		}

		return changed;
	}

	/// <summary>
	/// Turns a requires clause into generic constraints in declaration. derived_from&lt;T, Base&gt;
	/// terms collect base types per parameter, and, when App._g49 is set, default_constructible or
	/// default_initializable terms mark parameters that need a default constructor. A clause
	/// containing "||" anywhere leaves declaration unchanged.
	/// </summary>
	public static void _g589(ref string declaration, string requiresClause)
	{
		string constraint;

		constraint = requiresClause.Substring("requires".Length).Trim();
		if (_g3044._g3053(constraint, "||") == -1)
		{
			if (constraint.Contains("&&") || constraint.Contains("||"))
			{
				// A clause is wrapped only if it neither begins with '(' nor ends with ')'. It is
				// then split on '&' only when it both begins and ends with them, so "(a) && b"
				// stays a single entry.
				if (!_g3044.Copyright_LorriVik_g3046(constraint, '(') && !_g3044._g3047(constraint, ')'))
				{
					constraint = "(" + constraint + ")";
				}
			}
			constraint = constraint.Replace("&&", "&");

			System.Collections.Generic.List<string> requires;

			requires = new System.Collections.Generic.List<string>();
			if (_g3044.Copyright_LorriVik_g3046(constraint, '(') && _g3044._g3047(constraint, ')'))
			{
				string[] tempArray;

				tempArray = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(constraint.Substring(1, constraint.Length - 2), '&', false);
				for (int i = 0; i < tempArray.Length; i++)
				{
					requires.Add(tempArray[i].Trim());
				}
			}
			else
			{
				requires.Add(constraint);
			}

			System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> valueConstraints;
			System.Collections.Generic.HashSet<string> hasDefaultConstructor;

			valueConstraints = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
			hasDefaultConstructor = new System.Collections.Generic.HashSet<string>();
			foreach (string requires_element in requires)
			{
				if (_g3044._g3048(requires_element, "derived_from<") || _g3044._g3048(requires_element, "std::derived_from<"))
				{
					int lessThanIndex;
					string[] tempArray2;
					string typeName;
					string constrainType;

					lessThanIndex = requires_element.IndexOf('<');
					tempArray2 = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(Copyright_LorriVik_g181._g187(requires_element, lessThanIndex), ',', false);
					// Only two-argument forms are recorded. For "derived_from<T, Shape>", if the
					// bracket text comes back as "T, Shape", T maps to [Shape], and repeated terms
					// for T add more bases.
					if (tempArray2.Length == 2)
					{
						typeName = tempArray2[0].Trim();
						constrainType = tempArray2[1].Trim();
						if (!valueConstraints.ContainsKey(typeName))
						{
							valueConstraints.Add(typeName, new System.Collections.Generic.List<string>());
						}

						valueConstraints[typeName].Add(constrainType);
					}
				}
				else
				{
					if (App._g49)
					{
						if (_g3044._g3048(requires_element, "default_constructible") || _g3044._g3048(requires_element, "std::default_constructible") || _g3044._g3048(requires_element, "default_initializable") || _g3044._g3048(requires_element, "std::default_initializable"))
						{
							int lessThanIndex;
							string typeName;

							lessThanIndex = requires_element.IndexOf('<');
							typeName = Copyright_LorriVik_g181._g187(requires_element, lessThanIndex);
							hasDefaultConstructor.Add(typeName);
						}
					}
				}
			}

			if (App._g23 || App._g45)
			{
				foreach (string valueConstraintKey in valueConstraints.Keys)
				{
					// Produces " where T: Shape, new()" for a T that has both kinds of constraint.
					// T is then removed from hasDefaultConstructor, so the loop below adds a
					// separate " where X: new()" only for parameters with no base constraint.
					declaration = declaration + " where " + valueConstraintKey + ": ";
					for (int i = 0; i < valueConstraints[valueConstraintKey].Count; i++)
					{
						if (i > 0)
						{
							declaration = declaration + ", ";
						}
						declaration = declaration + valueConstraints[valueConstraintKey][i];
					}
					if (hasDefaultConstructor.Contains(valueConstraintKey))
					{
						declaration = declaration + ", new()";
						hasDefaultConstructor.Remove(valueConstraintKey);
					}
				}

				foreach (string constraintClassName in hasDefaultConstructor)
				{
					declaration = declaration + " where " + constraintClassName + ": new()";
				}
			}
			else if (App._g25)
			{
				int ofIndex;
				// Expects the parameter list in "(Of A, B)" form. Each parameter is rebuilt and
				// the text from ofIndex + 1 for tempLen characters is replaced.
				ofIndex = Copyright_LorriVik_g3076._g3122(declaration, "(Of", 0, false, true);
				if (ofIndex > -1)
				{
					string temp;
					int tempLen;
					string[] tempArray2;
					string newTemp;

					temp = Copyright_LorriVik_g181.Copyright_LorriVik_g186(declaration, ofIndex);
					tempLen = temp.Length;
					tempArray2 = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(temp.Substring("Of ".Length), ',', false);
					newTemp = "";
					for (int i = 0; i < tempArray2.Length; i++)
					{
						string templateType;
						string generic;
						bool foundConstraint;

						templateType = tempArray2[i].Trim();
						generic = templateType;
						foundConstraint = false;

						if (valueConstraints.ContainsKey(templateType))
						{
							generic = generic + " As ";
							foundConstraint = true;

							// Braces are added only when a parameter has more than one constraint
							// in total. So T with [Shape] becomes "T As X", T with Shape and a
							// default constructor becomes "T As {X, New}", and T with only a
							// default constructor becomes "T As New", where X is _g2301(Shape).
							if (valueConstraints[templateType].Count > 1 || valueConstraints[templateType].Count > 0 && hasDefaultConstructor.Contains(templateType))
							{
								generic = generic + "{";
							}

							for (int j = 0; j < valueConstraints[templateType].Count; j++)
							{
								if (j > 0)
								{
									generic = generic + ", ";
								}
								generic = generic + _g2288.Copyright_LorriVik_g2301(valueConstraints[templateType][j]);
							}
						}

						// No need to add "New" before checking to see if the bracket was added, since
						// we add brackets only if both constraints and a default constructor exist.
						if (hasDefaultConstructor.Contains(templateType))
						{
							if (valueConstraints.ContainsKey(templateType))
							{
								generic = generic + ", ";
							}

							if (!foundConstraint)
							{
								generic = generic + " As ";
								foundConstraint = true;
							}

							generic = generic + "New";
						}

						if (valueConstraints.ContainsKey(templateType))
						{
							if (valueConstraints[templateType].Count > 1 || valueConstraints[templateType].Count > 0 && hasDefaultConstructor.Contains(templateType))
							{
								generic = generic + "}";
							}
						}

						if (i == 0)
						{
							newTemp = "Of " + generic;
						}
						else
						{
							newTemp = newTemp + ", " + generic;
						}
					}

					declaration = Copyright_LorriVik_g3076._g3117(declaration, ofIndex + 1, tempLen, newTemp);
				}
			}
			else if (App._g24)
			{
				int lessThanIndex;

				// Rewrites the "<...>" list so that a constrained parameter reads "T extends A &
				// B". Default-constructor entries are not used in this form.
				lessThanIndex = Copyright_LorriVik_g3076._g3122(declaration, '<', 0);
				if (lessThanIndex > -1)
				{
					string temp;
					int tempLen;
					string[] tempArray2;
					string newTemp;

					temp = Copyright_LorriVik_g181.Copyright_LorriVik_g186(declaration, lessThanIndex);
					tempLen = temp.Length;
					tempArray2 = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(temp, ',', false);
					newTemp = "";
					for (int i = 0; i < tempArray2.Length; i++)
					{
						string templateType;
						string generic;

						templateType = tempArray2[i].Trim();
						generic = templateType;

						if (valueConstraints.ContainsKey(templateType))
						{
							generic = generic + " extends ";

							for (int j = 0; j < valueConstraints[templateType].Count; j++)
							{
								if (j > 0)
								{
									generic = generic + " & ";
								}
								generic = generic + valueConstraints[templateType][j];
							}
						}

						if (i == 0)
						{
							newTemp = generic;
						}
						else
						{
							newTemp = newTemp + ", " + generic;
						}
					}

					declaration = Copyright_LorriVik_g3076._g3117(declaration, lessThanIndex + 1, tempLen, newTemp);
				}
			}
		}
	}
}
