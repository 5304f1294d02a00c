internal static partial class StatementConverterGlobalMethods
{
	/// <summary>
	/// Strips C++-only keywords from one statement in place. Each "inline " word is removed. The
	/// first "constinit " is removed and always warned about, whatever showWarning says. A trailing
	/// "mutable" after a closing parenthesis is cut off. The segment keywords "_cs", "_ds", "_es"
	/// and "_ss" are removed, with a warning only when showWarning is set.
	/// </summary>
	public static void processKeywords(ref string code, bool showWarning)
	{
		code = CommonUtility.ReplaceWord(code, "inline ", "", false, true);
		// Only the first constinit occurrence is removed here, and the warning is added even when
		// showWarning is false.
		int constInitPos = CommonUtility.IndexOfWord(code, "constinit ", 0, true);
		if (constInitPos > -1)
		{
			code = code.Remove(constInitPos, "constinit ".Length);
			ConverterFunctions.AddWarning(WarningEnum.ConstInitField);
		}
		// Comparing with whitespace removed lets both "[x]() mutable" and "[x]()mutable" match.
		// LastIndexOf(')') finds the parenthesis just before mutable, so "f = [x]() mutable"
		// becomes "f = [x]()".
		if (StringUtility.EndsWith(StringUtility.NoWhitespace(code), ")mutable"))
		{
			int startPos = code.LastIndexOf(')') + 1;
			code = code.Substring(0, startPos).TrimEnd();
		}
		// Detection matches the bare word, but each removal below only matches the word followed
		// by a space.
		if (CommonUtility.IndexOfWord(code, "_cs", 0, true) > -1 || CommonUtility.IndexOfWord(code, "_ds", 0, true) > -1 || CommonUtility.IndexOfWord(code, "_es", 0, true) > -1 || CommonUtility.IndexOfWord(code, "_ss", 0, true) > -1)
		{
			code = CommonUtility.ReplaceWord(code, "_cs ", "", false, true);
			code = CommonUtility.ReplaceWord(code, "_ds ", "", false, true);
			code = CommonUtility.ReplaceWord(code, "_es ", "", false, true);
			code = CommonUtility.ReplaceWord(code, "_ss ", "", false, true);
			if (showWarning)
			{
				ConverterFunctions.AddWarning(WarningEnum.SegmentRegisterKeywordsNotSupported);
			}
		}
	}

	/// <summary>
	/// Removes the storage-class words auto, huge and register, each removal adding its own warning
	/// when showWarning is set. A const variable always keeps its auto.
	/// </summary>
	public static void ProcessVarKeywords(ref string code, bool showWarning, bool isConstVariable)
	{
		if (!isConstVariable && CommonUtility.IndexOfWord(code, Keywords.AutoKeyword, 0, true) > -1)
		{
			// Finds the first identifier after auto so that auto used for type deduction can be
			// told apart from auto used as a storage class.
			int varPos = StringUtility.IndexOf(code, Keywords.AutoKeyword) + Keywords.AutoKeyword.Length;
			// Leading spaces, '*' and '&' are trimmed so that pointer or reference markers do not
			// hide the identifier.
			string arrayType = code.Substring(varPos).TrimStart(new char[] {' ', '*', '&'});
			string arrayName = ExpressionParser.GetIdentifierAt(arrayType, 0);
			int startPos = StringUtility.IndexOf(arrayType, arrayName) + arrayName.Length;
			char assignOperatorOrparenthesis = CommonUtility.Peek(arrayType, startPos);
			// If Peek reports '=' or '(' after the identifier, as in "auto x = 5;" or "auto
			// p(3);", auto is kept. Otherwise it is treated as a storage class and dropped.
			if (assignOperatorOrparenthesis != '=' && assignOperatorOrparenthesis != '(')
			{
				code = CommonUtility.ReplaceWord(code, Keywords.AutoKeyword + " ", "", false, true);
				if (showWarning)
				{
					ConverterFunctions.AddWarning(WarningEnum.AutoVariables);
				}
			}
		}
		if (CommonUtility.IndexOfWord(code, "huge", 0, true) > -1)
		{
			code = CommonUtility.ReplaceWord(code, "huge ", "", false, true);
			if (showWarning)
			{
				ConverterFunctions.AddWarning(WarningEnum.HugeVariables);
			}
		}
		if (CommonUtility.IndexOfWord(code, "register", 0, true) > -1)
		{
			code = CommonUtility.ReplaceWord(code, "register ", "", false, true);
			if (showWarning)
			{
				ConverterFunctions.AddWarning(WarningEnum.RegisterVariables);
			}
		}
	}

	/// <summary>
	/// Drops a zero initializer and tidies the semicolon. The order matters: "int x = 0;" becomes
	/// "int x ;" at the second step, and the third step turns that into "int x;". "=0;" becomes "
	/// ;" the same way.
	/// </summary>
	public static void CommonPostKeywordProcessing(ref string code)
	{
		code = CommonUtility.Replace(code, "=0;", ";", false, false, true);
		code = CommonUtility.Replace(code, "= 0;", ";", false, false, true);
		code = CommonUtility.Replace(code, " ;", ";", false, false, true);
	}

	/// <summary>
	/// When the identifier after keyword is not name, removes whatever lies between them. For
	/// "class API_X Foo" with keyword "class" and name "Foo", removeStartPos is 6 and namePos is
	/// 12, so "API_X " is removed. textRemoved reports whether this happened. A leading "export "
	/// is stripped afterwards in either case.
	/// </summary>
	public static void RemoveTextBetweenKeywordAndName(ref string code, string keyword, string name, out bool textRemoved)
	{
		textRemoved = false;
		int keywordPos = CommonUtility.IndexOfWord(code, keyword, 0, true);
		// Checks the identifier immediately after the keyword. If it is already name, nothing is
		// removed.
		if (ExpressionParser.GetIdentifierAt(code, keywordPos + keyword.Length) != name)
		{
			textRemoved = true;
			// The +1 skips the single space that follows the keyword, so that space is kept.
			int removeStartPos = keywordPos + keyword.Length + 1;
			int namePos = CommonUtility.IndexOf(code, name, removeStartPos, false, true);
			code = code.Remove(removeStartPos, namePos - removeStartPos);
		}
		if (CommonUtility.MatchesAt(code, 0, "export ", true, true, true))
		{
			code = CommonUtility.ReplaceWord(code, "export ", "", false, true);
		}
	}

	/// <summary>
	/// Handles a forward-declared class, struct or union nested in enclosingClassName. It searches
	/// later lines for the out-of-line definition, qualified either with the outer scopes or with
	/// the namespaces. That whole definition block is then moved to just below lineIndex,
	/// reindented to the current indentation, with the scope prefix stripped from its header.
	/// Returns true once a block is moved, and false if code is no such declaration, no definition
	/// is found, or cancellation is requested.
	/// </summary>
	private static bool MoveNestedTypeDefinition(ref string code, System.Collections.Generic.List<string> linesList, int lineIndex, string enclosingClassName)
	{
		string typeName;
		if (AutoConverter.IsClassDeclaration(code))
		{
			typeName = AutoConverter.GetDeclaredTypeName(code.TrimEnd(new char[] {';'}), Keywords.Class);
		}
		else if (AutoConverter.IsStructDeclaration(code))
		{
			typeName = AutoConverter.GetDeclaredTypeName(code.TrimEnd(new char[] {';'}), Keywords.Struct);
		}
		else if (AutoConverter.IsUnionDeclaration(code))
		{
			typeName = AutoConverter.GetDeclaredTypeName(code.TrimEnd(new char[] {';'}), Keywords.Union);
		}
		else
		{
			return false;
		}
		// NamespaceList is dot-separated, so it is converted to "::" to match C++ qualified names.
		string namespaces = ConversionState.Current.NamespaceList.Replace(".", "::");
		// With enclosingClassName "Outer" and no namespaces, outerScopes is "Outer" and
		// qualifiedNameWithClass is "Outer::Inner". With namespaces "ns", outerScopes becomes
		// "Outer::ns".
		string outerScopes = (enclosingClassName.Length > 0 && namespaces.Length > 0 ? enclosingClassName + "::" : enclosingClassName) + namespaces;
		string qualifiedNameWithClass;
		if (outerScopes.Length > 0)
		{
			qualifiedNameWithClass = outerScopes + "::" + typeName;
		}
		else
		{
			qualifiedNameWithClass = typeName;
		}
		string qualifiedNameWithNamespace;
		if (namespaces.Length > 0)
		{
			qualifiedNameWithNamespace = namespaces + "::" + typeName;
		}
		else
		{
			qualifiedNameWithNamespace = typeName;
		}
		int insertPos;
		string indentation = CommonUtility.CurrentIndentation;
		// currentNamespace starts equal to enclosingClassName, so the namespace-qualified match
		// below is tried until a namespace line changes it.
		string currentNamespace = enclosingClassName;
		for (int lineNum = lineIndex + 1; lineNum < linesList.Count; lineNum++)
		{
			string line = linesList[lineNum].TrimEnd();
			// Lines that begin with a line comment are skipped outright. For the other lines, any
			// trailing comment is split off before matching.
			if (!CommonUtility.MatchesAt(line, 0, CommentHandling.LineCommentStart, true, true, true))
			{
				string comment;
				CommentHandling.SplitOffComment(ref line, out comment);
				if (CommonUtility.MatchesAt(line, 0, "namespace ", true, true, true) && LinesData.IsCodeLine(line, linesList, lineNum))
				{
					currentNamespace = AutoConverter.GetNamespaceName(line);
				}
				string scopePrefix = "";
				bool nameFound = false;
				// The class-qualified name is tried first. Its prefix, outerScopes, is the text
				// later stripped from the header.
				if (CommonUtility.IndexOf(line, qualifiedNameWithClass, 0, false, true) > -1)
				{
					scopePrefix = outerScopes;
					nameFound = true;
				}
				else if (currentNamespace == enclosingClassName && CommonUtility.IndexOf(line, qualifiedNameWithNamespace, 0, false, true) > -1)
				{
					scopePrefix = namespaces;
					nameFound = true;
				}
				if (nameFound && LinesData.IsCodeLine(line, linesList, lineNum))
				{
					if (AutoConverter.IsClassDeclaration(line) || AutoConverter.IsStructDeclaration(line) || AutoConverter.IsUnionDeclaration(line))
					{
						string lineIndentation = CommonUtility.GetIndentationFromLine(line);
						// insertPos starts at the declaration line, and each moved line goes right
						// after the previous one, so the block keeps its order.
						insertPos = lineIndex;
						BlockTracker blockTracker = new BlockTracker();
						// Starts one line before the header so that the first increment lands on
						// it.
						int movedLineNum = lineNum - 1;
						string movedLine, movedComment;
						bool blockClosed;
						do
						{
							if (App.CancelRequested)
							{
								return false;
							}
							movedLineNum++;
							if (movedLineNum > linesList.Count - 1)
							{
								break;
							}
							movedLine = linesList[movedLineNum];
							CommentHandling.SplitOffComment(ref movedLine, out movedComment);
							// Only the definition's header line has the "prefix::" qualification
							// removed, for example "Outer::Inner" becomes "Inner".
							if (movedLineNum == lineNum)
							{
								movedLine = CommonUtility.Replace(movedLine, scopePrefix + "::", "", false, false, true);
							}
							movedLine = CommonUtility.ReplaceIndentation(movedLine, lineIndentation, indentation);
							// The definition lies below insertPos. Removing a line and then
							// inserting it higher up leaves the next unmoved line at movedLineNum
							// + 1, so the increment walks the original block in order.
							linesList.RemoveAt(movedLineNum);
							insertPos++;
							if (movedComment.Length > 0)
							{
								linesList.Insert(insertPos, movedLine + " " + CommentHandling.LineCommentStart + movedComment);
							}
							else
							{
								linesList.Insert(insertPos, movedLine);
							}
						} while (!blockTracker.ProcessLine(movedLine.Trim(), out blockClosed) || !blockClosed);
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Adjusts a brace initializer of a declared-size array to fit its dimensions. An all-default
	/// initializer becomes a plain array creation. A single dimension with a non-numeric length is
	/// wrapped in an ArrayHelper padding call. Nested braces whose depth matches the dimensions get
	/// each innermost list padded to the last length. A flat list is regrouped into nested braces
	/// and filled with default values.
	/// </summary>
	public static void ProcessArrayInitialization(ref string code, string arrayDimByDimBrackets, string arrayType, string arrayName, bool arrayTypeIsObject)
	{
		int assignmentPos = CommonUtility.IndexOf(code, '=', 0);
		if (assignmentPos == -1)
		{
			return;
		}
		// Only an initializer that starts with '{' right after the '=' is handled.
		if (CommonUtility.Peek(code, assignmentPos + 1) != '{')
		{
			return;
		}
		if (arrayDimByDimBrackets.Length == 0)
		{
			return;
		}
		// Counts the run of '{' characters, spaces allowed, at the start. "= {{1,2},{3,4}}" gives
		// 2.
		int numOpeningBraces = 1;
		int openingBracePos = code.IndexOf('{', assignmentPos);
		for (int curPos = openingBracePos + 1; curPos < code.Length; curPos++)
		{
			if (code[curPos] == '{')
			{
				numOpeningBraces++;
			}
			else if (code[curPos] != ' ')
			{
				break;
			}
		}
		// "[2][3]" contains one "][", so the array has 2 dimensions.
		int numArrayDims = 1 + CommonUtility.getNumMatches(arrayDimByDimBrackets, "][");
		// More leading braces than dimensions means the braces do not describe this array's shape,
		// so the code is left unchanged.
		if (numOpeningBraces > numArrayDims)
		{
			return;
		}
		int closingBracePos = BraceMatching.GetMatchingBracePos(code, openingBracePos);
		if (closingBracePos == -1)
		{
			return;
		}
		string originalDimSpec = code.Substring(openingBracePos, 1 + closingBracePos - openingBracePos);
		// Every brace is removed, so dimensionList is a flat list of elements: "{{1,2},{3,4}}"
		// yields the four elements 1, 2, 3 and 4.
		string dimSpecCode = CommonUtility.Replace(CommonUtility.Replace(BraceMatching.GetTextBetweenMatchingBrackets(code, openingBracePos, closingBracePos), "{", "", true, false, true), "}", "", true, false, true);
		string @object;
		if (arrayTypeIsObject)
		{
			@object = "null";
		}
		else
		{
			// For non-object types the storage default is used. A "null" default is replaced by
			// "\"\"" for strings and by "new T()" for other types, so that padding creates real
			// instances.
			@object = ValueDefaults.getDefaultStorageValue(arrayType, "", false);
			if (!arrayTypeIsObject && @object == "null")
			{
				if (TypeAnalyzer.getTypeCategory(arrayType) == TypeCategory.String)
				{
					@object = "\"\"";
				}
				else
				{
					@object = "new " + arrayType + "()";
				}
			}
		}
		string[] dimensionList = CommonUtility.SplitStringQuoteAndBraceAware(dimSpecCode, ',', false);
		bool arrayTypeIsValueType = AutoConverter.isValueType(arrayType);
		// The null-default shortcut applies only to non-value types. When converting to Python, a
		// literal "null" element also counts as default.
		if (App.ConvertingToPython && @object == "None" || !App.ConvertingToPython && @object == TargetLanguage.NullKeyword)
		{
			if (!arrayTypeIsValueType)
			{
				bool allElementsAreDefault = true;
				for (int dimIndex = 0; dimIndex < dimensionList.Length; dimIndex++)
				{
					string curDim = dimensionList[dimIndex].Trim();
					if (curDim != @object)
					{
						if (!App.ConvertingToPython || !(curDim == "null"))
						{
							allElementsAreDefault = false;
							break;
						}
					}
				}
				if (allElementsAreDefault)
				{
					// Every element equals the default, so the whole initializer is replaced by a
					// new-array expression of the declared dimensions, wrapped in TelneLor.
					code = code.Substring(0, assignmentPos).TrimEnd() + " = TelneLor(" + TargetLanguage.NewKeyword + " " + arrayType + arrayDimByDimBrackets + ")";
					return;
				}
			}
		}
		else
		{
			bool allElementsAreDefault = true;
			for (int dimIndex = 0; dimIndex < dimensionList.Length; dimIndex++)
			{
				string curDim = dimensionList[dimIndex].Trim();
				// An element also counts as default when "new " plus the element equals the
				// default, for example "Foo()" against "new Foo()".
				if (curDim != @object && TargetLanguage.NewKeyword + " " + curDim != @object)
				{
					allElementsAreDefault = false;
					break;
				}
			}
			if (allElementsAreDefault)
			{
				code = code.Substring(0, assignmentPos).TrimEnd() + " = " + TargetLanguage.NewKeyword + " " + arrayType + arrayDimByDimBrackets;
				return;
			}
		}
		// "[2][3]" is trimmed to "2][3" and becomes "2,3", which splits into the two lengths.
		string[] dimensionLengthsInDecimal = CommonUtility.SplitStringQuoteAndBraceAware(arrayDimByDimBrackets.TrimStart(new char[] {'['}).TrimEnd(new char[] {']'}).Replace("][", ","), ',', false);
		int[] intLengths = new int[numArrayDims];
		// totalNumOfDims is the product of every length except the first, which is the element
		// count of one outermost slot. For [4][2][3] it is 6. A non-numeric inner length is left
		// as 0 in intLengths.
		int totalNumOfDims = 1;
		for (int dimensionIndex = 0; dimensionIndex < dimensionLengthsInDecimal.Length; dimensionIndex++)
		{
			int convertedDim;
			if (int.TryParse(dimensionLengthsInDecimal[dimensionIndex].Trim(), out convertedDim))
			{
				intLengths[dimensionIndex] = convertedDim;
				if (dimensionIndex > 0)
				{
					totalNumOfDims *= convertedDim;
				}
			}
			else if (dimensionIndex == 0)
			{
				if (dimensionLengthsInDecimal.Length > 1)
				{
					// A non-numeric first length in a multi-dimensional array is marked -1, and
					// processing continues.
					intLengths[dimensionIndex] = -1;
				}
				else
				{
					// A single dimension with a non-numeric length cannot be padded here. The
					// initializer is passed to a padding helper, chosen by element kind, together
					// with the runtime length. If the type counts as both a value type and an
					// object, the code is left unchanged.
					if (!(arrayTypeIsValueType && arrayTypeIsObject))
					{
						string dimLengthCode = dimensionLengthsInDecimal[dimensionIndex].Trim();
						HelperClassManager.AddHelperClass(HelperClassesNeededEnum.ArrayHelper);
						string methodName;
						if (arrayTypeIsObject)
						{
							methodName = HelperClasses.PadWithNullMethodName;
						}
						else if (arrayTypeIsValueType)
						{
							methodName = HelperClasses.PadValueTypeArrayWithDefaultInstancesMethodName;
						}
						else if (TypeAnalyzer.getTypeCategory(arrayType) == TypeCategory.String)
						{
							methodName = HelperClasses.PadStringArrayWithDefaultInstancesMethodName;
						}
						else
						{
							methodName = HelperClasses.PadReferenceTypeArrayWithDefaultInstancesMethodName;
						}
						code = StringUtility.Replace(code, openingBracePos, 1 + closingBracePos - openingBracePos, HelperClasses.ArrayHelperClassName + "." + methodName + "(" + dimLengthCode + ", new " + arrayType + "[] " + originalDimSpec + ")");
					}
					return;
				}
			}
		}
		// The braces already nest as deep as the dimensions, so each innermost list is padded in
		// place. For [2][3] with default 0, "{{1},{4,5}}" becomes "{{1, 0, 0},{4,5, 0}}".
		if (numOpeningBraces == numArrayDims)
		{
			int lastDimLength = intLengths[intLengths.Length - 1];
			if (lastDimLength > -1)
			{
				string paddedDimSpec = originalDimSpec;
				int bracePos = -1;
				// Every '{' not followed directly by another '{' opens an innermost list. The
				// search restarts after each brace on the updated string, so earlier padding does
				// not throw off later positions.
				while ((bracePos = CommonUtility.IndexOf(paddedDimSpec, '{', bracePos + 1)) > -1)
				{
					if (App.CancelRequested)
					{
						return;
					}
					if (CommonUtility.Peek(paddedDimSpec, bracePos + 1) != '{')
					{
						int bracesMatchingLastDimClosingBrace = BraceMatching.GetMatchingBracePos(paddedDimSpec, bracePos);
						if (bracesMatchingLastDimClosingBrace > -1)
						{
							string bracesMatchingLastDim = BraceMatching.GetTextBetweenMatchingBrackets(paddedDimSpec, bracePos, bracesMatchingLastDimClosingBrace);
							string[] elements;
							if (bracesMatchingLastDim.Length == 0)
							{
								elements = new string[0];
							}
							else
							{
								elements = CommonUtility.SplitStringQuoteAndBraceAware(bracesMatchingLastDim, ',', false);
							}
							int numOfElementsInLastDim = elements.Length;
							if (numOfElementsInLastDim < lastDimLength)
							{
								if (App.ConvertingToPython)
								{
									bool allElementsAreDefault = true;
									foreach (string element in elements)
									{
										if (element.Trim() != "None" && element.Trim() != "null")
										{
											allElementsAreDefault = false;
											break;
										}
									}
									if (allElementsAreDefault)
									{
										// When converting to Python, a list holding only None or
										// null is replaced by a list comprehension of the full
										// length.
										paddedDimSpec = StringUtility.Replace(paddedDimSpec, bracePos, 1 + bracesMatchingLastDimClosingBrace - bracePos, "[None for _ in range(" + lastDimLength.ToString() + ")]");
									}
									else
									{
										string paddedCode = bracesMatchingLastDim + CommonUtility.RepeatString(lastDimLength - numOfElementsInLastDim, ", " + @object);
										paddedDimSpec = StringUtility.Replace(paddedDimSpec, bracePos + 1, bracesMatchingLastDimClosingBrace - bracePos - 1, paddedCode);
									}
								}
								else
								{
									string paddedCode = bracesMatchingLastDim + CommonUtility.RepeatString(lastDimLength - numOfElementsInLastDim, ", " + @object);
									paddedDimSpec = StringUtility.Replace(paddedDimSpec, bracePos + 1, bracesMatchingLastDimClosingBrace - bracePos - 1, paddedCode);
								}
							}
						}
					}
				}
				if (paddedDimSpec != originalDimSpec)
				{
					code = StringUtility.Replace(code, openingBracePos, 1 + closingBracePos - openingBracePos, paddedDimSpec);
				}
			}
			return;
		}
		// A zero length, including a non-numeric inner length left at 0, leaves the initializer
		// unchanged.
		if (totalNumOfDims == 0 || intLengths[numArrayDims - 1] == 0)
		{
			return;
		}
		System.Collections.Generic.List<string> arraysForProcessingList = new System.Collections.Generic.List<string>();
		string strArrayToBeProcessed = "";
		bool isFirstElement = true;
		// Groups the flat elements into innermost lists of the last length. For [2][3] with
		// "{1,2,3,4}", this gives "{1, 2, 3}" and an unfinished "{4".
		for (int elementIndex = 0; elementIndex < dimensionList.Length; elementIndex++)
		{
			if (isFirstElement)
			{
				strArrayToBeProcessed = "{";
				isFirstElement = false;
			}
			else
			{
				strArrayToBeProcessed += ", ";
			}
			strArrayToBeProcessed += dimensionList[elementIndex].Trim();
			if ((elementIndex + 1) % intLengths[numArrayDims - 1] == 0)
			{
				strArrayToBeProcessed += "}";
				arraysForProcessingList.Add(strArrayToBeProcessed);
				if (elementIndex < dimensionList.Length - 1)
				{
					isFirstElement = true;
				}
			}
		}
		// Pads only up to the next multiple of totalNumOfDims, completing the current outermost
		// slot. In the example the count goes from 4 to 6, giving "{4, 0, 0}". Missing outer slots
		// are not added.
		if (dimensionList.Length % totalNumOfDims != 0)
		{
			int elementCount = dimensionList.Length;
			do
			{
				if (App.CancelRequested)
				{
					return;
				}
				// If the flat list ended exactly on an inner boundary, a new inner list is started
				// before padding.
				if (elementCount % intLengths[numArrayDims - 1] == 0)
				{
					strArrayToBeProcessed = "{";
					isFirstElement = true;
				}
				elementCount++;
				if (!isFirstElement)
				{
					strArrayToBeProcessed += ", ";
				}
				else
				{
					isFirstElement = false;
				}
				strArrayToBeProcessed += @object;
				if (elementCount % intLengths[numArrayDims - 1] == 0)
				{
					strArrayToBeProcessed += "}";
					arraysForProcessingList.Add(strArrayToBeProcessed);
				}
			} while (elementCount % totalNumOfDims != 0);
		}
		// Middle dimensions are grouped from the innermost outwards, using the length of each.
		// Dimension 0 is never grouped; the outer brace added below wraps the whole result. With
		// two dimensions this loop does not run.
		for (int i = numArrayDims - 2; i > 0; i--)
		{
			System.Collections.Generic.List<string> listOfArrays = new System.Collections.Generic.List<string>();
			string strArray = "";
			isFirstElement = true;
			for (int j = 0; j < arraysForProcessingList.Count; j++)
			{
				if (isFirstElement)
				{
					strArray = "{";
					isFirstElement = false;
				}
				else
				{
					strArray += ", ";
				}
				strArray += arraysForProcessingList[j];
				if ((j + 1) % intLengths[i] == 0)
				{
					strArray += "}";
					listOfArrays.Add(strArray);
					if (j < arraysForProcessingList.Count - 1)
					{
						isFirstElement = true;
					}
				}
			}
			arraysForProcessingList.Clear();
			for (int j = 0; j < listOfArrays.Count; j++)
			{
				arraysForProcessingList.Add(listOfArrays[j]);
			}
			listOfArrays.Clear();
		}
		string outList;
		outList = "{";
		for (int i = 0; i < arraysForProcessingList.Count; i++)
		{
			if (i > 0)
			{
				outList += ", ";
			}
			outList += arraysForProcessingList[i];
		}
		outList += "}";
		// The code is rewritten only when the result differs from the original ignoring
		// whitespace. The example above ends as "{{1, 2, 3}, {4, 0, 0}}".
		if (StringUtility.NoWhitespace(outList) != StringUtility.NoWhitespace(originalDimSpec))
		{
			code = StringUtility.Replace(code, openingBracePos, 1 + closingBracePos - openingBracePos, outList);
		}
	}

	/// <summary>
	/// Splits the first declarator off a multi-declarator constructor-call declaration. "Foo a(1),
	/// b(2);" stays as "Foo a(1);", and "Foo b(2);" is inserted as the next line, with lineIndex
	/// moved onto it. Returns false when no split was made.
	/// </summary>
	private static bool SplitMultipleConstructorCallDeclarations(ref string code, System.Collections.Generic.List<string> linesList, ref int lineIndex)
	{
		if (!CommonUtility.EndsWith(code, -1, ';', true))
		{
			return false;
		}
		int openingBracketPos = CommonUtility.IndexOf(code, '(', 0);
		if (openingBracketPos > -1)
		{
			int closingBracketPos = BraceMatching.GetMatchingBracePos(code, openingBracketPos);
			// Requires more text after the first call's ')' than just the final semicolon.
			if (closingBracketPos > -1 && closingBracketPos < code.Length - 2)
			{
				int secondOpeningBracketPos = CommonUtility.IndexOf(code, '(', closingBracketPos + 1);
				if (secondOpeningBracketPos > -1)
				{
					// A comma must follow the first call directly, or follow a "=0" initializer.
					if (CommonUtility.Peek(code, closingBracketPos + 1) == ',' || StringUtility.StartsWith(StringUtility.NoWhitespace(code.Substring(closingBracketPos + 1)), "=0,"))
					{
						// The split point is the last comma before the second '('. For "Foo a(1),
						// b(2);" that is the comma after "a(1)".
						int commaPos = code.LastIndexOf(',', secondOpeningBracketPos);
						string arrayName = ExpressionParser.findInvocationStart(code, openingBracketPos - 1);
						int arrayIdentifierPos = StringUtility.FindTextInCode(code, arrayName, openingBracketPos);
						// The text before the first declarator's name is the shared type, and it
						// is reused for the rest. Leading '*' and spaces of the rest are trimmed.
						string restOfCode = code.Substring(0, arrayIdentifierPos) + code.Substring(commaPos + 1).TrimStart(new char[] {'*', ' '});
						lineIndex++;
						linesList.Insert(lineIndex, restOfCode);
						code = code.Substring(0, commaPos).TrimEnd();
						code = code + ";";
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Cuts the bracket group that ends at the last ']' out of a declaration, looking before any
	/// '='. The group is returned in arrayDimensionsInBrackets unless getTypeFromAutoVarCode gives
	/// back the same text ignoring whitespace, in which case "" is returned. The outputs stay ""
	/// when there is no such group or the ']' sits inside round or angle brackets.
	/// </summary>
	public static void ProcessArrayDimensionDeclaration(ref string code, out string arrayDimensionsInBrackets, out string declaredTypeFromVar)
	{
		arrayDimensionsInBrackets = "";
		declaredTypeFromVar = "";
		int assignmentPos = CommonUtility.IndexOf(code, '=', 0);
		int searchEndPos;
		if (assignmentPos == -1)
		{
			searchEndPos = code.LastIndexOf(']');
		}
		else
		{
			searchEndPos = code.LastIndexOf(']', assignmentPos);
		}
		if (searchEndPos == -1)
		{
			return;
		}
		if (BraceMatching.IsInsideBlock(code, searchEndPos, BlockTypeEnum.Round))
		{
			return;
		}
		if (BraceMatching.IsInsideBlock(code, searchEndPos, BlockTypeEnum.Angle))
		{
			return;
		}
		int openingBracketPos = BraceMatching.GetMatchingOpeningBracePos(code, searchEndPos);
		if (openingBracketPos == -1)
		{
			return;
		}
		int arrayCodeLen = 1 + searchEndPos - openingBracketPos;
		string arrayDimsCode = code.Substring(openingBracketPos, arrayCodeLen);
		declaredTypeFromVar = AutoConverter.getTypeFromAutoVarCode(arrayDimsCode);
		if (StringUtility.NoWhitespace(arrayDimsCode) == StringUtility.NoWhitespace(declaredTypeFromVar))
		{
			arrayDimensionsInBrackets = "";
		}
		else
		{
			arrayDimensionsInBrackets = arrayDimsCode;
		}
		code = code.Remove(openingBracketPos, arrayCodeLen);
		CommonUtility.RemoveExcessSpaces(ref code);
	}

	/// <summary>
	/// Rewrites a C++ function-pointer declaration as a delegate-style declaration. A "= null"
	/// initializer and "typedef" are dropped. For a plain variable, the pointer name gets a
	/// "Delegate" suffix to name the type, and a variable line using that type is inserted below.
	/// The parentheses and '*' around the name are then removed.
	/// </summary>
	public static void ProcessFunctionPointerDeclaration(ref string code, System.Collections.Generic.List<string> linesList, ref int lineIndex, bool isConstVariable, bool isStaticVariable, bool isTypedefDeclaration, string enclosingClassName)
	{
		if (StringUtility.EndsWith(code, "=null;") || StringUtility.EndsWith(code, "= null;"))
		{
			int nullAssignmentPos = code.LastIndexOf('=');
			code = code.Substring(0, nullAssignmentPos).TrimEnd() + ";";
		}
		bool isPartOfTypedef = CommonUtility.MatchesAt(code, 0, "typedef", true, false, true);
		if (isPartOfTypedef)
		{
			code = CommonUtility.Replace(code, "typedef ", "", false, false, true);
		}
		int openingParenPos = CommonUtility.IndexOf(code, '(', 0);
		int closingParenPos = BraceMatching.GetMatchingBracePos(code, openingParenPos);
		int namePos;
		string optionalNamespaces = AutoConverter.extractVariableName(code, out namePos);
		string makeDelegateClosingBrace = "";
		// Only plain variables get a separate delegate variable. For typedefs and statics, the
		// declaration itself is reshaped.
		if (!isPartOfTypedef && !isStaticVariable && !isTypedefDeclaration)
		{
			string arrayPortionOfCode;
			if (CommonUtility.Peek(code, namePos) == '[')
			{
				int openingBracketPos = code.IndexOf('[', namePos);
				int closingBracketPos = BraceMatching.GetMatchingSquareBracketPos(code, openingBracketPos);
				arrayPortionOfCode = code.Substring(openingBracketPos, 1 + closingBracketPos - openingBracketPos);
				code = code.Remove(openingBracketPos, arrayPortionOfCode.Length);
				// The array part is removed before closingParenPos is used, so that position is
				// shifted back by the removed length.
				closingParenPos -= arrayPortionOfCode.Length;
			}
			else
			{
				arrayPortionOfCode = "";
			}
			string backupOfCode = code.TrimStart().TrimEnd(new char[] {';', ' '});
			// With namePos just after the name, "int (*fp)(int);" becomes "int
			// (*fpDelegate)(int);", and closingParenPos moves with it.
			code = code.Insert(namePos, "Delegate");
			closingParenPos += "Delegate".Length;
			string delegateName = optionalNamespaces + "Delegate";
			string innerNamespaceList = ConversionState.Current.InnerNamespaceList;
			string classAndNamespaceList;
			string delegateTypename;
			if (innerNamespaceList.Length > 0)
			{
				classAndNamespaceList = innerNamespaceList + "." + delegateName;
				delegateTypename = innerNamespaceList + "::" + optionalNamespaces;
			}
			else
			{
				classAndNamespaceList = delegateName;
				delegateTypename = optionalNamespaces;
			}
			// Registers the delegate type name, qualified with the inner namespaces, as a
			// function-pointer type mapping.
			TypeMappings.Current.AddTranslation(delegateName, classAndNamespaceList, MappingTypeEnum.FunctionPointerType, (System.Collections.Generic.List<TranslationParameter>)null);
			bool constDelegateObject = CommonUtility.MatchesAt(code, 0, Keywords.Const, true, false, true);
			if (App.ConvertingToPython && !constDelegateObject)
			{
				// For Python, a non-const variable is created with an instance: "fpDelegate fp =
				// new fpDelegate();". Otherwise the line is "fpDelegate fp;", with const kept in
				// front when present.
				makeDelegateClosingBrace = delegateName + " " + optionalNamespaces + arrayPortionOfCode + " = new " + delegateName + "();";
			}
			else
			{
				makeDelegateClosingBrace = (constDelegateObject ? Keywords.Const + " " : "") + delegateName + " " + optionalNamespaces + arrayPortionOfCode + ";";
			}
			if (constDelegateObject && StringUtility.IndexOf(delegateTypename, "::") > -1)
			{
				backupOfCode = CommonUtility.ReplaceWord(backupOfCode, Keywords.Const + " ", "", false, true);
				// The original declaration text, with const removed and its name qualified, is
				// looked for in later lines. A matching line is replaced by "ignore".
				backupOfCode = CommonUtility.ReplaceWord(backupOfCode, optionalNamespaces, delegateTypename, false, true);
				int lineModified;
				if (LinesData.FindLine(linesList, backupOfCode, lineIndex, false, true, out lineModified, "", true))
				{
					linesList[lineModified] = "ignore";
				}
			}
		}
		int bracketPos = code.IndexOf('(', closingParenPos);
		int closingbracketPos = BraceMatching.GetMatchingBracePos(code, bracketPos);
		if (code.Length > closingbracketPos + 1)
		{
			// An initializer after the parameter list moves to the delegate variable, so "= &f"
			// gives "fpDelegate fp = f;". For typedefs and statics, the "= ..." text goes on a
			// separate line after the name.
			if (CommonUtility.Peek(code, closingbracketPos + 1) == '=' || StringUtility.StartsWith(StringUtility.NoWhitespace(code.Substring(closingbracketPos + 1)), Keywords.ConstSuffix + "="))
			{
				int equalSignPos = code.IndexOf('=', closingbracketPos);
				if (makeDelegateClosingBrace.Length > 0)
				{
					makeDelegateClosingBrace = makeDelegateClosingBrace.TrimEnd(new char[] {';'}) + " = " + code.Substring(1 + equalSignPos).TrimStart(new char[] {'&', ' '});
				}
				else
				{
					lineIndex = lineIndex + 1;
					linesList.Insert(lineIndex, CommonUtility.CurrentIndentation + optionalNamespaces + " " + code.Substring(equalSignPos));
				}
				code = code.Substring(0, equalSignPos).TrimEnd();
				code = code + ";";
			}
		}
		if (makeDelegateClosingBrace.Length > 0)
		{
			lineIndex++;
			linesList.Insert(lineIndex, CommonUtility.CurrentIndentation + makeDelegateClosingBrace);
		}
		// A trailing const suffix is dropped with a warning.
		if (CommonUtility.EndsWith(code, -1, Keywords.ConstSuffix + ";", false, false, true))
		{
			ConverterFunctions.AddWarning(WarningEnum.ConstDelegates);
			code = code.TrimEnd(new char[] {';', ' '});
			code = code.Substring(0, code.Length - Keywords.ConstSuffix.Length).TrimEnd();
			code = code + ";";
		}
		// The closing parenthesis is removed first, so the earlier openingParenPos stays valid.
		// The trace ends with "int fpDelegate(int);".
		code = code.Remove(closingParenPos, 1);
		int asteriskPos = code.IndexOf('*', openingParenPos);
		if (asteriskPos > -1 && asteriskPos < closingParenPos)
		{
			int bracketDiff = asteriskPos - 1 - openingParenPos;
			if (bracketDiff > 0)
			{
				string modifiers = code.Substring(openingParenPos + 1, bracketDiff).Trim();
				// Text between '(' and '*' draws a warning, unless it ends in ':' (a qualifier
				// such as "C::") or '>'. It is then removed together with the '*'.
				if (modifiers.Length > 0 && !StringUtility.EndsWith(modifiers, ':') && !StringUtility.EndsWith(modifiers, '>'))
				{
					ConverterFunctions.AddWarning(WarningEnum.FunctionPointerContainedUnconvertedModifier);
				}
			}
			code = code.Remove(openingParenPos + 1, asteriskPos - openingParenPos);
		}
		code = code.Remove(openingParenPos, 1);
		// Makes sure a space separates the return type from the name once the '(' is gone.
		if (code[openingParenPos - 1] != ' ')
		{
			code = code.Insert(openingParenPos, " ");
			openingParenPos++;
		}
		if (code[openingParenPos] == ' ')
		{
			code = code.Remove(openingParenPos, 1);
		}
		code = code.Replace(":: ", "::");
	}

	/// <summary>
	/// Moves the C# or Java leading modifier to the front of the line after the indentation. The
	/// Java one is checked only when the C# one is absent. It is re-added only for a C# or Java
	/// target; for any other target it is just removed. Only the first occurrence's position is
	/// compared with startIndex, but every occurrence is removed.
	/// </summary>
	public static void MoveModifierKeywordsToFront(ref string code, int startIndex)
	{
		bool hasCSharpModifier = CommonUtility.IndexOf(code, " " + Keywords.CSharpLeadingModifier, 0, false, true) > startIndex;
		bool hasJavaModifier = !hasCSharpModifier && CommonUtility.IndexOf(code, " " + Keywords.JavaLeadingModifier, 0, false, true) > startIndex;
		if (hasCSharpModifier || hasJavaModifier)
		{
			if (hasCSharpModifier)
			{
				code = CommonUtility.Replace(code, " " + Keywords.CSharpLeadingModifier, "", false, false, true);
			}
			else if (hasJavaModifier)
			{
				code = CommonUtility.Replace(code, " " + Keywords.JavaLeadingModifier, "", false, false, true);
			}
			if (App.ConvertingToCSharp)
			{
				code = CommonUtility.GetIndentationFromLine(code) + Keywords.CSharpLeadingModifier + " " + code.Trim();
			}
			else if (App.ConvertingToJava)
			{
				code = CommonUtility.GetIndentationFromLine(code) + Keywords.JavaLeadingModifier + " " + code.Trim();
			}
		}
		// The shared modifier is handled the same way, and RedundantModifier is then removed as a
		// word.
		if (CommonUtility.IndexOf(code, " " + Keywords.SharedLeadingModifier, 0, false, true) > startIndex)
		{
			code = CommonUtility.Replace(code, " " + Keywords.SharedLeadingModifier, "", false, false, true);
			if (App.ConvertingToCSharp || App.ConvertingToJava)
			{
				code = CommonUtility.GetIndentationFromLine(code) + Keywords.SharedLeadingModifier + " " + code.Trim();
			}
			code = CommonUtility.ReplaceWord(code, Keywords.RedundantModifier + " ", "", false, true);
		}
	}
}
