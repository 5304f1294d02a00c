/*
 * Turns a Java anonymous-class creation that spans several lines into a named nested class.
 * IsAnonymousClassCreation checks a candidate line and the brace line after it, and reports the
 * created type, its type arguments and the brace lines. ConvertAnonymousClass then rewrites the
 * creation line to construct a generated class, builds that class (fields, constructor and
 * re-indented body) and queues it. InsertPendingClasses later splices the queued classes into a
 * line list and empties the queue. The queue and the per-base-type name counter are static and
 * persist across calls until Reset clears them.
 */
using System;
using System.Collections.Generic;

internal static class AnonymousClassConverter
{
	/// <summary>
	/// Each entry is the full line list of one generated class. Entries build up until
	/// InsertPendingClasses or Reset empties the list.
	/// </summary>
	private static readonly List<List<string>> pendingClasses = new List<List<string>>();
	/// <summary>
	/// Gives repeated base types distinct class names. The first conversion for a base adds the key
	/// with value 1 and no suffix; the second raises it to 2 and appends "2"; the third appends
	/// "3".
	/// </summary>
	private static readonly Dictionary<string, int> classCounters = new Dictionary<string, int>();
	/// <summary>
	/// The characters FindArgumentEnd stops at: quote openers whose literals it skips, the comma
	/// that ends an argument, closers matched against its stack, and openers whose whole group it
	/// skips.
	/// </summary>
	private static readonly char[] ScanCharacters = new char[9] { '"', '\'', ',', '}', ']', ')', '{', '[', '(' };
	/// <summary>
	/// Clears the queue and the counters; ResetCounters alone leaves queued classes in place.
	/// </summary>
	public static void Reset()
	{
		pendingClasses.Clear();
		ResetCounters();
	}
	public static string AnonymousClassSuffix => "AnonymousInnerClass";
	/// <summary>
	/// For example, "Foo" gives "FooAnonymousInnerClass". ConvertAnonymousClass appends any counter
	/// suffix after this.
	/// </summary>
	private static string GetAnonymousClassName(string baseName) => $"{baseName}{AnonymousClassSuffix}";
	public static void ResetCounters()
	{
		classCounters.Clear();
	}
	/// <summary>
	/// All out values are set to empty or -1 first. A false return leaves them that way, except
	/// openBraceLine: it is assigned once the brace line is found, so it stays set if a later check
	/// fails.
	/// </summary>
	public static bool IsAnonymousClassCreation(string line, List<string> lines, int lineIndex, out string typeName, out string typeArguments, out int newPosition, out int openBraceLine, out int closeBraceLine)
	{
		typeName = "";
		typeArguments = "";
		newPosition = -1;
		openBraceLine = -1;
		closeBraceLine = -1;
		if (!_g650._g655(line, ')'))
		{
			return false;
		}
		if (App.Copyright_LorriVik_g16 && _g2728._g2758(line, 0, "using "))
		{
			return false;
		}
		// The class body must open on the line found by searching from lineIndex + 1. If no line
		// is found, or that line fails the '{' test, the line is not a creation.
		int braceLine = _g2907._g2959(lines, lineIndex + 1);
		if (braceLine == -1 || !_g2728._g2758(lines[braceLine], 0, '{'))
		{
			return false;
		}
		openBraceLine = braceLine;
		int openParen = Copyright_LorriVik_g181._g194(line, line.Length - 1);
		if (openParen == -1)
		{
			return false;
		}
		// Takes the trimmed text before the index found by scanning back from the last character.
		// If it passes the '>' test, it is cut again the same way: from that index on it becomes
		// typeArguments, and the trimmed text before it becomes creation.
		string beforeArguments = line.Substring(0, openParen).TrimEnd();
		string creation;
		if (_g650._g655(beforeArguments, '>'))
		{
			int typeArgumentsStart = Copyright_LorriVik_g181._g194(beforeArguments, beforeArguments.Length - 1);
			if (typeArgumentsStart == -1)
			{
				return false;
			}
			creation = beforeArguments.Substring(0, typeArgumentsStart).TrimEnd();
			typeArguments = beforeArguments.Substring(typeArgumentsStart);
		}
		else
		{
			creation = beforeArguments;
		}
		string createdType = Copyright_LorriVik_g2166._g2173(creation);
		if (createdType.Length <= 0)
		{
			return false;
		}
		// The creation text must pass this test against "new " plus the extracted type name. This
		// is what separates a construction from other parenthesised lines that are followed by a
		// block.
		if (!_g650._g658(creation.TrimEnd(), "new " + createdType))
		{
			return false;
		}
		newPosition = _g2728.Copyright_LorriVik_g2786(line, "new ", openParen, true);
		typeName = createdType;
		// The closing line is derived from the brace line, not from lineIndex.
		closeBraceLine = _g343._g349(lines, braceLine);
		return true;
	}
	/// <summary>
	/// Inserts after insertIndex and advances it past each inserted line, so on return it points at
	/// the last added line. With insertIndex 10 and one queued class of three lines, a blank goes
	/// in at 11, the class at 12–14, and insertIndex ends at 14. Blank class lines stay empty;
	/// other lines get the prefix. When nothing is queued it returns false and leaves insertIndex
	/// unchanged.
	/// </summary>
	public static bool InsertPendingClasses(List<string> lines, ref int insertIndex)
	{
		if (pendingClasses.Count > 0)
		{
			foreach (List<string> classLines in pendingClasses)
			{
				insertIndex++;
				lines.Insert(insertIndex, "");
				for (int i = 0; i < classLines.Count; i++)
				{
					insertIndex++;
					if (classLines[i].Trim().Length == 0)
					{
						lines.Insert(insertIndex, "");
						continue;
					}
					lines.Insert(insertIndex, _g2728._g2753 + classLines[i]);
				}
			}
			pendingClasses.Clear();
			return true;
		}
		return false;
	}
	/// <summary>
	/// Rewrites line in place and queues the generated class. Returns false without queueing in
	/// three cases: no closing line, no argument end, or a null body list. The last two happen
	/// after the base type's counter has already advanced and, for the null body, after the class
	/// name has been registered.
	/// </summary>
	public static bool ConvertAnonymousClass(ref string line, bool hasOuterInstance, bool isStaticContext, Dictionary<string, string> typeMappings, Dictionary<string, string> memberMappings, string baseTypeName, string typeArguments, List<string> lines, int lineIndex, int newPosition)
	{
		// When this test passes, three things are skipped: the outer instance is not captured, the
		// creation does not receive the outer argument, and the body is not scanned for members.
		bool startsWithConstructorCall = _g2728._g2758(line, 0, $"{_g2398._g2437}(");
		bool passOuterToBase = false;
		int outerDepth = 0;
		// Arguments are read from the first '(' after newPosition. With no '(' they stay empty,
		// which also leaves the base call without forwarded arguments.
		int openParen = line.IndexOf('(', newPosition);
		string arguments;
		if (openParen > -1)
		{
			arguments = Copyright_LorriVik_g181._g187(line, openParen);
		}
		else
		{
			arguments = "";
		}
		// Runs a copy of the line through both rewriters and compares the argument text before and
		// after. If rewriting added a token that was absent before, the outer instance must also
		// be passed to the base constructor.
		if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
		{
			string convertedLine = line;
			_g3944.Copyright_LorriVik_g3831._g2383(ref convertedLine, first: false);
			_g3944.Copyright_LorriVik_g3831._g2382(ref convertedLine, false);
			if (line != convertedLine)
			{
				int newIndex = _g2728._g2782(convertedLine, _g2398._g2434, 0, returnOnNoMatch: true);
				int convertedOpenParen = convertedLine.IndexOf('(', newIndex);
				string convertedArguments = Copyright_LorriVik_g181._g187(convertedLine, convertedOpenParen);
				if (_g2728._g2782(arguments, _g2398.Copyright_LorriVik_g2436, 0, returnOnNoMatch: true) == -1 && _g2728._g2782(convertedArguments, _g2398.Copyright_LorriVik_g2436, 0, returnOnNoMatch: true) > -1)
				{
					passOuterToBase = true;
				}
				// For the second token, outerDepth starts at 1 and grows by one each time the loop
				// test accepts another "." plus the token after the current position. The depth
				// later builds the prefix of the base call's first argument.
				if (_g2728._g2782(arguments, _g2253._g2262, 0, returnOnNoMatch: true) == -1)
				{
					int outerIndex = _g2728._g2782(convertedArguments, _g2253._g2262, 0, returnOnNoMatch: true);
					if (outerIndex > -1)
					{
						outerDepth = 1;
						passOuterToBase = true;
						while (_g650.Copyright_LorriVik_g656(convertedArguments.Substring(outerIndex + _g2253._g2262.Length), "." + _g2253._g2262))
						{
							outerDepth++;
							outerIndex += _g2253._g2262.Length + 1;
						}
					}
				}
			}
		}
		// Checked before any counter or shared state changes, so this failure leaves everything
		// untouched.
		int closingLine = _g343._g349(lines, lineIndex + 1);
		if (closingLine == -1)
		{
			return false;
		}
		string counterSuffix;
		if (classCounters.ContainsKey(baseTypeName))
		{
			classCounters[baseTypeName]++;
			counterSuffix = classCounters[baseTypeName].ToString();
		}
		else
		{
			classCounters.Add(baseTypeName, 1);
			counterSuffix = "";
		}
		string className = GetAnonymousClassName(_g2907._g2955(baseTypeName)) + counterSuffix;
		if (App.Copyright_LorriVik_g6)
		{
			_g104._g107(className);
		}
		List<string> capturedArguments = new List<string>();
		List<string> constructorParameters = new List<string>();
		List<string> baseArguments = new List<string>();
		// Splits on commas and sorts each trimmed argument. Some are forwarded to the base call as
		// they are. The rest become captured constructor parameters, or plain base arguments when
		// the capture test fails.
		if (openParen > -1 && arguments.Length > 0)
		{
			foreach (string rawArgument in _g2728._g2778(arguments, ','))
			{
				string argument = rawArgument.Trim();
				// This token is not captured; the other token is forwarded to the base in its
				// place.
				if (argument == _g2398.Copyright_LorriVik_g2436)
				{
					baseArguments.Add(_g2253._g2262);
					continue;
				}
				if (_g2907._g2932(argument))
				{
					baseArguments.Add(argument);
					continue;
				}
				// Drops a trailing bracket group and then a trailing parenthesis group from the
				// extracted name, each cut at the index found by scanning back from the end.
				string argumentName = _g2907._g2982(argument);
				if (_g650._g655(argumentName, ']'))
				{
					int bracketStart = Copyright_LorriVik_g181._g199(argumentName, argumentName.Length - 1);
					argumentName = argumentName.Substring(0, bracketStart).TrimEnd();
				}
				if (_g650._g655(argumentName, ')'))
				{
					int parenStart = Copyright_LorriVik_g181._g194(argumentName, argumentName.Length - 1);
					argumentName = argumentName.Substring(0, parenStart).TrimEnd();
				}
				// A captured argument is passed whole at the creation site. Only the text after
				// its last dot names the parameter and the base argument. Its type comes from the
				// lookup, or "UnknownType" when the lookup fails.
				if (Copyright_LorriVik_g2166.Copyright_LorriVik_g2171(argumentName))
				{
					capturedArguments.Add(argument);
					int lastDot = _g2728._g2785(argumentName, '.', argumentName.Length - 1);
					if (lastDot > -1)
					{
						argumentName = argumentName.Substring(lastDot + 1);
					}
					baseArguments.Add(argumentName);
					if (_g3202._g2848(argument, out var typePrefix, out var argumentType, out var typeSuffix))
					{
						constructorParameters.Add(typePrefix + argumentType + typeSuffix + " " + argumentName);
					}
					else
					{
						constructorParameters.Add("UnknownType " + argumentName);
					}
				}
				else
				{
					baseArguments.Add(argument);
				}
			}
		}
		string trailingText = "";
		// When brackets are still open at the end of the creation line, the line after the closing
		// brace holds the rest of the enclosing expression. Its text up to the argument end, plus
		// a directly following ';', moves to the creation line. What remains is kept, or the line
		// becomes "ignore" if nothing remains.
		Stack<_g179> openBrackets = Copyright_LorriVik_g181._g203(line, line.Length);
		if (openBrackets.Count > 0)
		{
			int nextLine = _g2907._g2959(lines, closingLine + 1);
			if (nextLine > -1)
			{
				string nextText = lines[nextLine].TrimEnd();
				int argumentEnd = FindArgumentEnd(nextText, openBrackets);
				if (argumentEnd == -1)
				{
					return false;
				}
				if (argumentEnd + 1 < nextText.Length && nextText[argumentEnd + 1] == ';')
				{
					argumentEnd++;
				}
				trailingText = nextText.Substring(0, argumentEnd + 1).TrimStart();
				nextText = _g2728._g2750(nextText) + nextText.Substring(argumentEnd + 1);
				if (nextText.Trim().Length == 0)
				{
					lines[nextLine] = "ignore";
				}
				else
				{
					lines[nextLine] = nextText;
				}
				// For a statement that does not start a condition, the following lines are
				// appended and marked "ignore" until the collected text passes the ';' test. Lines
				// already marked "ignore" are skipped.
				if (trailingText.Length > 0 && !_g650._g655(trailingText, ';') && !StartsCondition(line))
				{
					for (int j = nextLine; j < lines.Count; j++)
					{
						if (!(lines[j] == "ignore"))
						{
							trailingText += lines[j].Trim();
							lines[j] = "ignore";
							if (_g650._g655(trailingText, ';'))
							{
								break;
							}
						}
					}
				}
			}
		}
		else
		{
			// Otherwise the trailing text is whatever follows the '}' on the closing line. A next
			// line that is exactly "};" or ");", or that passes the '.' test, is appended as well
			// and marked "ignore".
			trailingText = lines[closingLine].TrimStart().TrimStart('}', ' ').TrimEnd();
			int nextLine = _g2907._g2959(lines, closingLine + 1);
			if (nextLine > -1)
			{
				string nextText = lines[nextLine].Trim();
				if (nextText == "};" || nextText == ");" || _g650._g654(nextText, '.'))
				{
					trailingText += nextText;
					lines[nextLine] = "ignore";
				}
			}
		}
		List<string> classLines = new List<string>();
		// The base counts as an interface if the first test says so or its type info is
		// InterfaceType. A class base with type info gets two further calls on that info. The
		// header then uses "implements" or "extends" to match.
		bool isInterface = _g140._g160(baseTypeName);
		if (!isInterface)
		{
			Copyright_LorriVik_g3886 baseType = _g3944.Copyright_LorriVik_g3831._g2830(baseTypeName);
			if (baseType != null)
			{
				if (baseType._g619 == _g218.InterfaceType)
				{
					isInterface = true;
				}
				else
				{
					_g3944.Copyright_LorriVik_g3831._g2397(baseType.Copyright_LorriVik_g621, baseType._g620, baseType._g328, baseType._g252, _g3830.Copyright_LorriVik_g3831._g2700, _g3830.Copyright_LorriVik_g3831._g2703);
					Copyright_LorriVik_g2286._g2335(baseType);
				}
			}
		}
		if (isInterface)
		{
			classLines.Add("private static class " + className + " implements " + baseTypeName + typeArguments);
		}
		else
		{
			classLines.Add("private static class " + className + " extends " + baseTypeName + typeArguments);
		}
		classLines.Add("{");
		string fullName;
		// With an enclosing name "Outer", class "FooAnonymousInnerClass" gets the full name
		// "Outer.FooAnonymousInnerClass". Without one, the full name is the short name.
		if (_g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706.Length > 0)
		{
			string enclosingName = _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706;
			string nestedName = "." + className;
			fullName = enclosingName + nestedName;
		}
		else
		{
			fullName = className;
		}
		_g3944.Copyright_LorriVik_g3831._g519(className, new Copyright_LorriVik_g3886(className, fullName));
		List<string> bodyLines = new List<string>();
		_g343._g357(lines, lineIndex, bodyLines);
		if (bodyLines == null)
		{
			return false;
		}
		int firstBodyLine = -1;
		List<string> fieldInitializers = null;
		bool hasCapturedLocals = false;
		List<_g3890> capturedLocals = new List<_g3890>();
		List<string> initializerLines = null;
		bool initializerFound = false;
		if (bodyLines.Count > 0)
		{
			firstBodyLine = _g2907._g2959(bodyLines, 0);
			if (firstBodyLine > -1)
			{
				if (hasOuterInstance)
				{
					hasCapturedLocals = _g3944.Copyright_LorriVik_g3831._g2387(bodyLines, firstBodyLine, capturedLocals);
				}
				// Tracks brace depth from 1: '{' lines raise it, closing lines lower it, and only
				// depth-1 lines are analysed as members. Every other line first goes through both
				// rewriters with first: true, and any change is written back behind the line's
				// original indent.
				if (!isStaticContext && !startsWithConstructorCall)
				{
					int depth = 1;
					for (int l = firstBodyLine; l < bodyLines.Count; l++)
					{
						string bodyLine = bodyLines[l].Trim();
						if (bodyLine.Length == 0 || _g650.Copyright_LorriVik_g656(bodyLine, _g112._g114))
						{
							continue;
						}
						_g112.Copyright_LorriVik_g121(ref bodyLine, out _);
						// Only the first block that passes this test is lifted out. Its lines
						// minus the first and last are kept for the constructor, and every
						// "ignore" line is then removed from bodyLines, which shifts the remaining
						// lines down.
						if (!initializerFound && Copyright_LorriVik_g2286.Copyright_LorriVik_g2311(bodyLines, l, methodOnly: false))
						{
							initializerLines = new List<string>();
							_g2253._g2274(bodyLines, l, initializerLines);
							initializerLines.RemoveAt(0);
							initializerLines.RemoveAt(initializerLines.Count - 1);
							for (int m = 0; m < bodyLines.Count; m++)
							{
								if (bodyLines[m] == "ignore")
								{
									bodyLines.RemoveAt(m);
									m--;
								}
							}
							initializerFound = true;
							continue;
						}
						if (bodyLine == "{")
						{
							depth++;
							continue;
						}
						if (_g343._g344(bodyLine))
						{
							depth--;
							continue;
						}
						string originalLine = bodyLine;
						_g3944.Copyright_LorriVik_g3831._g2383(ref bodyLine, first: true);
						_g3944.Copyright_LorriVik_g3831._g2382(ref bodyLine, true);
						if (bodyLine != originalLine)
						{
							bodyLines[l] = _g2728._g2750(bodyLines[l]) + bodyLine;
						}
						if (depth != 1)
						{
							continue;
						}
						_g2253._g2272(ref bodyLine, accessModsPresent: false, explicitInterfaceProcessed: false, out _, out var isConstructor, out _, out _);
						bool hasBody = _g343._g348(bodyLine, bodyLines, l);
						_g2284 lineKind = Copyright_LorriVik_g2286._g2302(bodyLine, hasBody);
						// Each depth-1 line is analysed between this call with the class name and
						// the matching closing call below, with no exit in between.
						_g3830.Copyright_LorriVik_g3831._g600(className);
						if (lineKind == _g2284.MethodHeader)
						{
							if (Copyright_LorriVik_g2286._g2325(bodyLine).Length > 0)
							{
								bool tempIsPrivate = _g2728._g2758(bodyLine, 0, _g358._g394);
								_g2138._g2158(bodyLine, out var typeParameters, out _);
								bool isGeneric = typeParameters != null;
								_g3944.Copyright_LorriVik_g3831._g3959(bodyLine, className, tempIsPrivate, isConstructor, foundThis: false, isGeneric);
							}
						}
						else if (lineKind == _g2284.FieldDeclaration)
						{
							string fieldName = Copyright_LorriVik_g2286._g2295(bodyLine);
							if (fieldName.Length > 0)
							{
								// An initializer moves into the constructor. With field name x,
								// "int x = 5;" stays in the body as "int x;" and "x = 5;" is
								// queued for the constructor.
								int equalsIndex = bodyLine.IndexOf('=');
								if (equalsIndex > -1)
								{
									if (fieldInitializers == null)
									{
										fieldInitializers = new List<string>();
									}
									fieldInitializers.Add(fieldName + " " + bodyLine.Substring(equalsIndex));
									bodyLine = bodyLine.Substring(0, equalsIndex).TrimEnd() + ";";
									string value = _g2728._g2750(bodyLines[l]) + bodyLine;
									bodyLines[l] = value;
								}
								bool explicitInterfaceProcessed = hasBody && _g650._g658(bodyLine, "->");
								_g3650.Copyright_LorriVik_g3651(ref bodyLine, className, fieldMod: true, explicitInterfaceProcessed, out _);
							}
						}
						_g3830.Copyright_LorriVik_g3831._g2692();
					}
				}
			}
		}
		// The new argument list is built in this order: the outer-instance token when the outer
		// instance is captured, each captured argument, then the captured locals not already
		// passed. The trailing text follows the closing parenthesis.
		line = line.Substring(0, newPosition) + _g2398._g2434 + " " + className + "(";
		string creationArguments = "";
		if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
		{
			creationArguments = _g2398.Copyright_LorriVik_g2436;
		}
		foreach (string capturedArgument in capturedArguments)
		{
			if (creationArguments.Length > 0)
			{
				creationArguments += ", ";
			}
			creationArguments += capturedArgument;
		}
		if (hasCapturedLocals)
		{
			foreach (_g3890 capturedLocal in capturedLocals)
			{
				if (!capturedArguments.Contains(capturedLocal._g142))
				{
					if (creationArguments.Length > 0)
					{
						creationArguments += ", ";
					}
					creationArguments += capturedLocal._g142;
				}
			}
		}
		line = line + creationArguments + ")" + trailingText;
		string constructorParameterList = "";
		if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
		{
			// Declares the outer-instance field (without "final" under one flag) and makes it the
			// first constructor parameter. An empty enclosing class name falls back to
			// "MissingClass".
			string outerClassName = _g3830.Copyright_LorriVik_g3831._g2697();
			if (outerClassName.Length == 0)
			{
				outerClassName = "MissingClass";
			}
			string outerTypeArguments = _g3830.Copyright_LorriVik_g3831._g594;
			if (App._g17)
			{
				classLines.Add(_g3480._g3492 + "private " + outerClassName + outerTypeArguments + " " + _g2253._g2262 + ";");
			}
			else
			{
				classLines.Add(_g3480._g3492 + "private final " + outerClassName + outerTypeArguments + " " + _g2253._g2262 + ";");
			}
			classLines.Add("");
			constructorParameterList = outerClassName + outerTypeArguments + " " + _g2253._g2262;
			_g3830.Copyright_LorriVik_g3831._g600(className);
			_g3944.Copyright_LorriVik_g3831._g3958(_g2253._g2262, true, className, outerClassName, false, false, true, outerTypeArguments, "", false, outerClassName);
			_g3830.Copyright_LorriVik_g3831._g2692();
		}
		foreach (string constructorParameter in constructorParameters)
		{
			if (constructorParameterList.Length > 0)
			{
				constructorParameterList += ", ";
			}
			constructorParameterList += constructorParameter;
		}
		// Each captured local becomes a private field, and a constructor parameter unless its name
		// already arrived as a captured argument. The constructor assigns every captured local.
		if (hasCapturedLocals)
		{
			foreach (_g3890 capturedLocal in capturedLocals)
			{
				_g3830.Copyright_LorriVik_g3831._g600(className);
				string capturedParameter = capturedLocal._g148._g165 + capturedLocal._g148._g3194 + capturedLocal._g148.Copyright_LorriVik_g166 + " " + capturedLocal._g142;
				_g3944.Copyright_LorriVik_g3831._g3958(capturedLocal._g142, true, className, capturedLocal._g148._g165, false, false, false, capturedLocal._g148._g3194, capturedLocal._g148.Copyright_LorriVik_g166, false, capturedLocal._g148._g3198);
				_g3830.Copyright_LorriVik_g3831._g2692();
				classLines.Add(_g3480._g3492 + "private " + capturedParameter + ";");
				if (!capturedArguments.Contains(capturedLocal._g142))
				{
					if (constructorParameterList.Length > 0)
					{
						constructorParameterList += ", ";
					}
					constructorParameterList += capturedParameter;
				}
			}
			classLines.Add("");
		}
		// A constructor is written only if something needs it: arguments, an outer instance to
		// pass or store, captured locals, field initializers or an initializer block.
		if (arguments.Length > 0 || passOuterToBase || (hasOuterInstance && !isStaticContext && !startsWithConstructorCall) || (capturedLocals.Count > 0 || fieldInitializers != null || initializerLines != null))
		{
			classLines.Add(_g3480._g3492 + "public " + className + "(" + constructorParameterList + ")");
			classLines.Add(_g3480._g3492 + "{");
			// The base call lists the outer prefix first when needed, then the base arguments. One
			// flag emits "super(...)", two others emit "base(...)", and with none set no base call
			// is written.
			if (arguments.Length > 0 || passOuterToBase)
			{
				string baseCallArguments = "";
				if (passOuterToBase)
				{
					baseCallArguments = _g2728._g2805(outerDepth, _g2253._g2262 + ".") + _g2253._g2262;
				}
				foreach (string baseArgument in baseArguments)
				{
					if (baseCallArguments.Length > 0)
					{
						baseCallArguments += ", ";
					}
					baseCallArguments += baseArgument;
				}
				if (App._g18)
				{
					classLines.Add(_g3480._g3492 + _g3480._g3492 + "super(" + baseCallArguments + ");");
				}
				else if (App.Copyright_LorriVik_g16 || App._g17)
				{
					classLines.Add(_g3480._g3492 + _g3480._g3492 + "base(" + baseCallArguments + ");");
				}
			}
			if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
			{
				classLines.Add(_g3480._g3492 + _g3480._g3492 + "this." + _g2253._g2262 + " = " + _g2253._g2262 + ";");
			}
			foreach (_g3890 capturedLocal in capturedLocals)
			{
				classLines.Add(_g3480._g3492 + _g3480._g3492 + "this." + capturedLocal._g142 + " = " + capturedLocal._g142 + ";");
			}
			if (fieldInitializers != null)
			{
				foreach (string fieldInitializer in fieldInitializers)
				{
					classLines.Add(_g3480._g3492 + _g3480._g3492 + fieldInitializer);
				}
			}
			if (initializerLines != null)
			{
				classLines.Add("");
				foreach (string initializerLine in initializerLines)
				{
					classLines.Add(_g3480._g3492 + _g3480._g3492 + initializerLine.TrimStart());
				}
			}
			classLines.Add(_g3480._g3492 + "}");
			classLines.Add("");
		}
		if (bodyLines.Count > 0)
		{
			if (firstBodyLine > -1)
			{
				// Shifts body lines from the first found line left by how much that line's indent
				// exceeds one indent unit. With a 4-character unit, a 12-space indent shifts by 8.
				// Only when shifting, interface bases also lose "@@Override ".
				int indentExcess = _g2728._g2750(bodyLines[firstBodyLine]).Length - _g3480._g3492.Length;
				if (indentExcess > 0)
				{
					for (int n = firstBodyLine; n < bodyLines.Count; n++)
					{
						string bodyText = bodyLines[n];
						if (isInterface && _g2728._g2758(bodyText, 0, "@@Override "))
						{
							bodyText = _g2728.Copyright_LorriVik_g2776(bodyText, "@@Override ", "");
						}
						bodyText = _g2728.Copyright_LorriVik_g2811(bodyText, indentExcess);
						bodyLines[n] = bodyText;
					}
				}
			}
			classLines.AddRange(bodyLines);
		}
		classLines.Add("}");
		pendingClasses.Add(classLines);
		return true;
	}
	private static int FindArgumentEnd(string text, Stack<_g179> openBrackets)
	{
		int i = -1;
		while (i < text.Length - 1 && (i = text.IndexOfAny(ScanCharacters, i + 1)) > -1)
		{
			if (App._g58)
			{
				return -1;
			}
			if (text[i] == ')' && openBrackets.Peek() == _g179.Parenth)
			{
				openBrackets.Pop();
				if (openBrackets.Count == 0)
				{
					break;
				}
				continue;
			}
			if (text[i] == ']' && openBrackets.Peek() == _g179.Square)
			{
				openBrackets.Pop();
				if (openBrackets.Count == 0)
				{
					break;
				}
				continue;
			}
			if (text[i] == '}' && openBrackets.Peek() == _g179.Curly)
			{
				openBrackets.Pop();
				if (openBrackets.Count == 0)
				{
					break;
				}
				continue;
			}
			if (text[i] == '"')
			{
				i = _g2728._g2793(text, i);
				if (i != -1)
				{
					continue;
				}
				break;
			}
			if (text[i] == '\'')
			{
				i = _g2728._g2792(text, i);
				if (i != -1)
				{
					continue;
				}
				break;
			}
			if (text[i] == ',')
			{
				i--;
				break;
			}
			if (text[i] == '(' || text[i] == '{')
			{
				i = Copyright_LorriVik_g181._g189(text, i);
				if (i != -1)
				{
					continue;
				}
				break;
			}
			if (text[i] == '[')
			{
				i = Copyright_LorriVik_g181._g209(text, i);
				if (i == -1)
				{
					break;
				}
			}
		}
		return i;
	}
	/// <summary>
	/// True for "if" or "while" followed by a space or '(', after an optional "else ". So "else
	/// if(x)" and "while (y)" qualify, but "iffy" does not.
	/// </summary>
	private static bool StartsCondition(string line)
	{
		string head = line.TrimStart();
		if (head.StartsWith("else ", StringComparison.Ordinal))
		{
			head = head.Substring(5).TrimStart();
		}
		return head.StartsWith("if ", StringComparison.Ordinal) || head.StartsWith("if(", StringComparison.Ordinal) || head.StartsWith("while ", StringComparison.Ordinal) || head.StartsWith("while(", StringComparison.Ordinal);
	}
}
