/*
 * Static helper shared by the C# and VB to C++ conversion. It holds type-mapping tables that the
 * static constructor fills once, and string-rewriting routines that take a statement by ref and
 * edit it in place. The rewriters find their targets with the StringFunctions and BracketFunctions
 * helpers and work on character positions. Their loops check App.IsCanceled and return early,
 * keeping whatever edits were already made. The PIN methods wrap output in #if/#endif for a
 * platform-defined namespace, and UpdatePINCode and CloseChangedPINCode track the open block
 * through a ref string the caller keeps.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static partial class CPlusPlusConversionHelper
{
	public const string Indexer = "Indexer";
	/// <summary>
	/// When a platform namespace condition contains this text, "#define _TRUE_" is written before
	/// the matching #if.
	/// </summary>
	public const string cppTrue = "_TRUE_";

	/// <summary>
	/// Keyed by the full .NET name, e.g. "System.Collections.Generic.List" maps to a ClassInfo
	/// holding "List" and "std::vector"; registering a name again overwrites its entry.
	/// </summary>
	private static readonly Dictionary<string, ClassInfo> _typeConversionTable = new Dictionary<string, ClassInfo>();
	/// <summary>
	/// Maps a short type name back to its full name, e.g. "HashSet" to
	/// "System.Collections.Generic.HashSet"; the first registration of a short name wins.
	/// </summary>
	private static readonly Dictionary<string, string> _collectionAbbreviationTable = new Dictionary<string, string>();

	/// <summary>
	/// Filled by the static constructor with VB or C# spellings, depending on the mode; if neither
	/// mode flag is set, both lists stay null.
	/// </summary>
	private static readonly List<string> _floatingPointTypes;
	private static readonly List<string> _nonFloatingPointNumericTypes;

	/// <summary>
	/// Filled by AddTypeInfo and searched in insertion order by GetReplacementString.
	/// </summary>
	private static readonly List<TypeInfo> _csTypeInfoList = new List<TypeInfo>();

	private static readonly List<string> _cppClasses = new List<string>() {
		"Comparer", "IEnumerable", "IList", "ICollection", "IComparer", "IDictionary", "IEnumerable", "IEnumerator", "IEqualityComparer", "IList", "Queue", "Stack", "SortedList" };

	/// <summary>
	/// Maps .NET trim method names to lower-camel-case replacement names.
	/// </summary>
	private static readonly Dictionary<string, string> TrimMethodsToUpdate = new Dictionary<string, string>()
	{
		{ "Trim", "trim" },
		{ "TrimStart", "trimStart" },
		{ "TrimEnd", "trimEnd" }
	};

	/// <summary>
	/// Runs once, before the first use of the class, so App mode flags and the option values must
	/// already be set by then. UpdateNullable… and UpdateObject… can be called again later to
	/// refresh those two entries.
	/// </summary>
	static CPlusPlusConversionHelper()
	{
		if (App.VBToCPlusPlusMode)
		{
			_floatingPointTypes = new List<string>() { "Double", "Single" };
			_nonFloatingPointNumericTypes = new List<string>() { "Byte", "SByte", "Char", "Integer", "Long", "Short", "UInteger", "ULong", "UShort" };
		}
		else if (App.CSharpToCPlusPlusMode)
		{
			_floatingPointTypes = new List<string>() { "double", "float" };
			_nonFloatingPointNumericTypes = new List<string>() { "byte", "sbyte", "char", "int", "long", "short", "uint", "ulong", "ushort" };
		}

		// The System.Nullable entry exists only while UseStdOptional is on.
		UpdateNullableInInitializeTypeConversionDictionary();

		UpdateObjectInInitializeTypeConversionDictionary();

		// DateTime is mapped only in C# mode.
		if (App.CSharpToCPlusPlusMode)
			AddToTypeConversionDictionary("System.DateTime", "DateTime");

		AddToTypeConversionDictionary("System.Type", "std::type_info");
		AddToTypeConversionDictionary("System.Text.StringBuilder", "StringBuilder");
		AddToTypeConversionDictionary("System.Numerics.Complex", "std::complex");
		// Both ArgumentNullException and ArgumentException map to std::invalid_argument.
		AddToTypeConversionDictionary("System.Exception", "std::runtime_error");
		AddToTypeConversionDictionary("System.ArgumentNullException", "std::invalid_argument");
		AddToTypeConversionDictionary("System.ArgumentException", "std::invalid_argument");
		AddToTypeConversionDictionary("System.OverflowException", "std::overflow_error");
		AddToTypeConversionDictionary("System.IndexOutOfRangeException", "std::out_of_range");
		AddToTypeConversionDictionary("System.CharEnumerator", "std::wstring::const_iterator");
		// Interface and concrete collection names share a container, so IDictionary and Dictionary
		// both become std::unordered_map, and IList, IEnumerable and List all become std::vector.
		AddToTypeConversionDictionary("System.Collections.Generic.Dictionary", "std::unordered_map");
		AddToTypeConversionDictionary("System.Collections.Generic.IDictionary", "std::unordered_map");
		AddToTypeConversionDictionary("System.Collections.Generic.SortedDictionary", "std::map");
		AddToTypeConversionDictionary("System.Collections.Generic.List", "std::vector");
		AddToTypeConversionDictionary("System.Collections.Generic.IList", "std::vector");
		AddToTypeConversionDictionary("System.Collections.Generic.IEnumerable", "std::vector");
		AddToTypeConversionDictionary("System.Collections.Generic.LinkedList", "std::list");
		AddToTypeConversionDictionary("System.Collections.Generic.Queue", "std::deque");
		AddToTypeConversionDictionary("System.Collections.Generic.Stack", "std::stack");
		AddToTypeConversionDictionary("System.Collections.Generic.SortedSet", "std::set");
		AddToTypeConversionDictionary("System.Collections.Generic.HashSet", "std::unordered_set");
	}

	public static void AddTypeInfo(string type, string replacementString, bool supportsNullable)
	{
		// The given type is passed as the fourth constructor argument and the replacement as the
		// first; the remaining fields are empty or null.
		_csTypeInfoList.Add(new TypeInfo(replacementString, "", "", type, "", supportsNullable, null));
	}

	public static string GetReplacementString(string type, out bool foundIt)
	{
		// The first TypeInfo that reports a match supplies the result, so an earlier registration
		// shadows later ones for the same type.
		foreach (TypeInfo typeInfo in _csTypeInfoList)
		{
			string repString = typeInfo.GetReplacementString(type, out foundIt);
			if (foundIt == true)
				return repString;
		}

		// Reached when no entry matches, including an empty list; the out flag must still be
		// assigned.
		foundIt = false;
		return "";
	}

	/// <summary>
	/// Looks at each identifier that follows a period outside string literals and checks it against
	/// identifierMethods. For each listed method, it tries the invocation replacer for the current
	/// mode. On the first success, the generated invocationCode is inserted as the first argument
	/// of the call. The text at prevPeriodIndex, invocationCode.Length characters long, is then
	/// replaced with the method's IdentifierMethodReplacementString.
	/// </summary>
	public static void ReplaceIdentifierMethods(ref string statement, bool supportsNullable, Dictionary<string, List<IdentifierMethodInfoInternal>> identifierMethods)
	{
		// An empty table leaves the statement untouched.
		if (identifierMethods.Count == 0)
			return; // nothing to do

		// Starting at -1 makes the first search begin at index 0.
		int periodIndex = -1;
		while ((periodIndex = StringFunctions.IndexOfOutsideStrings(statement, '.', periodIndex + 1)) > -1)
		{
			// Cancelling leaves any replacements already made in the statement.
			if (App.IsCanceled)
				return;

			int previousWordStartIndex = periodIndex + 1;

			string identifier = IdentifierFunctions.GetIdentifierStartingAt(statement, previousWordStartIndex);
			List<IdentifierMethodInfoInternal> methodsWithIdentifier;
			// An empty identifier, such as a period followed by a space, is skipped.
			if (identifier.Length > 0 && identifierMethods.TryGetValue(identifier, out methodsWithIdentifier))
			{
				foreach (IdentifierMethodInfoInternal methodInfo in methodsWithIdentifier)
				{
					bool replaced = false;

					string invocationCode;
					string initializerCode;
					int prevPeriodIndex;
					int startBracketIndex;
					// The && short-circuits, so only the replacer for the active mode runs; when
					// neither mode is set, nothing is replaced.
					if (App.VBToCPlusPlusMode && InvocationReplacement.TryToReplaceVBInvocation(statement, methodInfo.Name, previousWordStartIndex, AccessScope.Global, false, methodInfo.ClassName, methodInfo.ParameterTypes, methodInfo.ReturnType, out invocationCode, out initializerCode, CodeConverter.Current.GetUsingNamespaces(), out prevPeriodIndex, out startBracketIndex, methodInfo.IsStatic, false, supportsNullable, MethodReplacementStringUsage.UserCode, methodInfo.TemplateArguments, methodInfo.IsExtension, false) ||
						App.CSharpToCPlusPlusMode && InvocationReplacement.TryToReplaceInvocation(statement, methodInfo.Name, previousWordStartIndex, AccessScope.Global, false, methodInfo.ClassName, methodInfo.ParameterTypes, methodInfo.ReturnType, out invocationCode, out initializerCode, CodeConverter.Current.GetUsingNamespaces(), out prevPeriodIndex, out startBracketIndex, methodInfo.IsStatic, supportsNullable, MethodReplacementStringUsage.UserCode, methodInfo.TemplateArguments, methodInfo.IsExtension, methodInfo.IsProperty))
					{
						replaced = true;
						// The search starts at the identifier, so it finds the first '(' after it
						// in the rest of the statement.
						int parenIndex = statement.IndexOf('(', previousWordStartIndex);
						if (parenIndex > -1)
						{
							// Existing arguments need a separator: "M()" becomes "M(code)", while
							// "M(b)" becomes "M(code, b)".
							if (BracketFunctions.GetEnclosedBlock(statement, parenIndex).Length > 0)
								statement = statement.Insert(parenIndex + 1, invocationCode + ", ");
							else
								statement = statement.Insert(parenIndex + 1, invocationCode);

							statement = StringFunctions.ReplaceAt(statement, prevPeriodIndex, invocationCode.Length, methodInfo.IdentifierMethodReplacementString);
							// Moves the search point forward one character before the loop resumes
							// at periodIndex + 1.
							periodIndex++;
						}
					}

					// The first method that is replaced ends the search; the other candidates for
					// this identifier are not tried.
					if (replaced)
						break;
				}
			}
		}
	}

	/// <summary>
	/// Rewrites Marshal.SizeOf(T) into the C++ sizeof(T) when T, or the element type of an array
	/// variable T, resolves to a non-decimal numeric or char data type. Short "Marshal.SizeOf" is
	/// first expanded to the full name when Marshal is imported, so one search pattern covers both
	/// spellings.
	/// </summary>
	public static void ConvertMarshalSizeOf(ref string statement)
	{
		// A call needs both a period and a parenthesis, so statements lacking either are skipped
		// cheaply.
		if (statement.IndexOf('.') == -1 || statement.IndexOf('(') == -1)
			return;

		if (statement.Contains("Marshal.SizeOf") &&
			CSharpVariableInfo.IsImportedType("Marshal", "System.Runtime.InteropServices.Marshal"))
		{
			statement = StringFunctions.ChangeCaseSensitive(statement, "Marshal.SizeOf", "System.Runtime.InteropServices.Marshal.SizeOf", true, true);
		}

		int startIndex = -1;
		while ((startIndex = StringFunctions.IndexOfCaseSensitive(statement, "System.Runtime.InteropServices.Marshal.SizeOf(", startIndex + 1, true)) > -1)
		{
			if (App.IsCanceled)
				return;

			// This finds the parenthesis that ends the matched pattern.
			int parenIndex = statement.IndexOf('(', startIndex);
			int closeParenIndex = BracketFunctions.IndexOfClosingBracket(statement, parenIndex);

			if (closeParenIndex > -1)
			{
				string type = BracketFunctions.GetEnclosedBlock(statement, parenIndex, closeParenIndex);

				DataTypeEnum dataType = DataTypeEnum.None;

				// The text is first read as a type name; failing that, it is treated as an array
				// variable and its element type is used.
				DataTypeEnum otherDataType = CSharpVariableInfo.StringToDataType(type);
				if (otherDataType != DataTypeEnum.None)
					dataType = otherDataType;
				else
				{
					string possibleArrayVariable = CSharpVariableInfo.GetTypeFromArrayVariable(type, false);
					if (possibleArrayVariable.Length > 0)
					{
						DataTypeEnum someDataType = CSharpVariableInfo.StringToDataType(possibleArrayVariable);
						if (someDataType != DataTypeEnum.None)
							dataType = someDataType;
					}
				}

				if (dataType != DataTypeEnum.None)
				{
					// && binds tighter than ||, so this reads as (numeric and not Decimal) or
					// Char. A match such as "System.Runtime.InteropServices.Marshal.SizeOf(int)"
					// is replaced through its closing parenthesis by "sizeof(int)"; other matches
					// stay, and the search moves past them.
					if (CSharpVariableInfo.IsNumeric(dataType) && dataType != DataTypeEnum.Decimal || dataType == DataTypeEnum.Char)
						statement = StringFunctions.ReplaceAt(statement, startIndex, 1 + closeParenIndex - startIndex, "sizeof(" + type + ")");
				}
			}
		}
	}

	/// <summary>
	/// Does nothing unless CreateInitializations is on and the list is non-empty. Otherwise it
	/// appends a C++ class AssemblyInfo with a public section holding each initialization on its
	/// own CRLF-separated, indented line.
	/// </summary>
	public static void AddInitializations(List<string> initializations, System.Text.StringBuilder statementsBuf)
	{
		if (Options.CSharpToCPlusPlusOptions.CreateInitializations && initializations.Count > 0)
		{
			statementsBuf.Append("\r\n\r\nclass AssemblyInfo");
			statementsBuf.Append("\r\n{");
			statementsBuf.Append("\r\npublic:");
			foreach (string initialization in initializations)
				statementsBuf.Append("\r\n" + Formatting.Indent + initialization);
			statementsBuf.Append("\r\n};");
			statementsBuf.Append("\r\n");
		}
	}

	/// <summary>
	/// Turns a comma-separated bracket list outside strings into chained brackets, e.g. "x[2, 3]"
	/// into "x[2][3]".
	/// </summary>
	public static void ConvertMultiDimensionDeclarationsAndInitializations(ref string statement)
	{
		int bracketIndex = -1;
		while ((bracketIndex = StringFunctions.IndexOfOutsideStrings(statement, "[", bracketIndex + 1, false, true)) > -1)
		{
			if (App.IsCanceled)
				return;

			// A bracket right after "auto" is left alone, so a C++ structured binding such as auto
			// [a, b] keeps its comma list.
			if (!StringFunctions.EndsWithWordOrPhrase(statement, bracketIndex - 1, "auto", true, false, true))
			{
				string bracketBlock = BracketFunctions.GetEnclosedBlock(statement, bracketIndex);
				if (bracketBlock.IndexOf(',') > -1)
				{
					string replacementString = "";
					string[] dimensionSplit = StringFunctions.Split(bracketBlock, ',', false);
					foreach (string dimension in dimensionSplit)
						replacementString += "[" + dimension.Trim() + "]";

					int closeBracketIndex = BracketFunctions.IndexOfClosingBracket(statement, bracketIndex);
					statement = StringFunctions.ReplaceAt(statement, bracketIndex, 1 + closeBracketIndex - bracketIndex, replacementString);

					// Moves the index onto the last ']' of the replacement; with "[2][3]" (6
					// characters), it advances 5, and the next search starts just past it.
					bracketIndex += replacementString.Length - 1;
				}
			}
		}
	}

	/// <summary>
	/// Expects type to start with '&lt;'. Each comma-separated argument inside the outer angle
	/// brackets is converted with CSharpTypeConversion.ConvertType after trailing '*' and spaces
	/// are removed, and any text after the closing '&gt;' is kept. For example, "&lt;K,
	/// V&gt;.Enumerator" gives the two converted arguments followed by "::const_iterator". Text
	/// without '&lt;' is returned unchanged.
	/// </summary>
	public static string ConvertOuterBracketClass(string type)
	{
		if (!StringExtensions.Contains(type, '<'))
			return type;

		int closeBracket = BracketFunctions.IndexOfClosingBracketForTemplateArguments(type, 0);

		string[] split = StringFunctions.Split(BracketFunctions.GetEnclosedBlock(type, 0, closeBracket), ',', false);

		string argumentString = "";
		for (int i = 0; i < split.Length; i++)
		{
			if (i > 0)
				argumentString += ", ";

			argumentString += CSharpTypeConversion.ConvertType(split[i].TrimEnd('*', ' '));
		}
		string newType = "<" + argumentString + ">";

		// Trailing text exists only when the closing bracket is not the last character.
		if (closeBracket < type.Length - 1)
		{
			if (StringExtensions.EndsWithWordOrPhrase(type, ">.Enumerator"))
				type = type.Replace(">.Enumerator", ">::const_iterator");

			newType += type.Substring(closeBracket + 1);
		}

		return newType;
	}

	/// <summary>
	/// Dereferences an argument that sits at statementLength, with statementIndex just after it,
	/// when any marker operator follows or precedes it, or when it is the operand of
	/// static_cast&lt;marker&gt;(. The argument becomes "*arg" inside a static_cast, "(*(arg))" for
	/// a ref or out argument, and "(*arg)" otherwise. Both indices are shifted so that they keep
	/// pointing at the same text. Each marker is tested in turn against the current statement.
	/// </summary>
	public static void ConvertOutRefEtcInArgument(ref string statement, List<string> markers, string argument, ref int statementLength, ref int statementIndex)
	{
		if (markers != null)
		{
			foreach (string marker in markers)
			{
				bool isMatch = false;
				bool staticCast = false;

				// This is the text after the argument, with leading spaces removed.
				string followingSubstring = statement.Substring(statementIndex).TrimStart();
				if (StringExtensions.StartsWithWordOrPhrase(followingSubstring, marker))
				{
					// Compound operators are not matches: "=" inside "==", "<" inside "<=" or
					// "<<", and ">" inside ">=" or ">>". The prefix operators "!" and "~" never
					// count as following markers.
					if ((marker == "=" && StringExtensions.StartsWithWordOrPhrase(followingSubstring, "==")) || marker == "!" || marker == "~" ||
						(marker == "<" && StringExtensions.StartsWithWordOrPhrase(followingSubstring, "<=")) ||
						(marker == ">" && StringExtensions.StartsWithWordOrPhrase(followingSubstring, ">=")) ||
						(marker == "<" && StringExtensions.StartsWithWordOrPhrase(followingSubstring, "<<")) ||
						(marker == ">" && StringExtensions.StartsWithWordOrPhrase(followingSubstring, ">>")))
					{
						continue;
					}

					isMatch = true;
				}
				else
				{
					if (statementIndex < statement.Length)
					{
						char c = StringFunctions.GetChar(statement, statementIndex);
						if (c == '.' || c == '[' || c == '(')
						{
							// the variable is just the left side of a member assignment or is part of a larger variable or expression, so don't de-reference
							continue;
						}
					}

					// This is the text before the argument, with trailing spaces removed.
					string precedingSubstring = statement.Substring(0, statementLength).TrimEnd();

					if (StringExtensions.EndsWithWordOrPhrase(precedingSubstring, marker))
					{
						if (marker == "=")
						{
							// A preceding "=" that belongs to "==", "!=", "<=" or ">=" is a
							// comparison, not an assignment, so it is skipped.
							if (StringExtensions.EndsWithWordOrPhrase(precedingSubstring, "==") || StringExtensions.EndsWithWordOrPhrase(precedingSubstring, "!=") ||
								StringExtensions.EndsWithWordOrPhrase(precedingSubstring, "<=") || StringExtensions.EndsWithWordOrPhrase(precedingSubstring, ">="))
							{
								continue;
							}
						}
						// "<<" and ">>" are shift operators, and "->" is member access, so their
						// final '<' or '>' is not taken as a marker.
						if ((marker == "<" && StringExtensions.EndsWithWordOrPhrase(precedingSubstring, "<<")) ||
							(marker == ">" && (StringExtensions.EndsWithWordOrPhrase(precedingSubstring, ">>") || StringExtensions.EndsWithWordOrPhrase(precedingSubstring, "->"))))
						{
							continue;
						}

						isMatch = true;
					}
					else if (StringExtensions.EndsWithWordOrPhrase(precedingSubstring, "static_cast<" + marker + ">("))
					{
						isMatch = true;
						staticCast = true;
					}
				}

				if (isMatch)
				{
					if (staticCast)
					{
						statement = StringFunctions.ReplaceAt(statement, statementLength, argument.Length, "*" + argument);
						// One character ("*") was inserted before the argument, so both indices
						// move by one.
						++statementLength;
						++statementIndex;
					}
					else if (CSharpStatement.IsRefOrOutArgument(argument))
					{
						statement = StringFunctions.ReplaceAt(statement, statementLength, argument.Length, "(*(" + argument + "))");
						// Both indices move by the length of the "(*(" prefix only.
						statementLength += 3;
						statementIndex += 3;
					}
					else
					{
						statement = StringFunctions.ReplaceAt(statement, statementLength, argument.Length, "(*" + argument + ")");
						// Both indices move by the length of the "(*" prefix.
						statementLength += 2;
						statementIndex += 2;
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds a parameter list of "type rank suffix name" entries and a matching argument list of
	/// names. When both templates are given and have the same number of arguments, each method
	/// template name is replaced position by position with the call's argument. For example, with
	/// "&lt;T&gt;" and "&lt;int&gt;", a parameter "List&lt;T&gt; items" yields "List&lt;int&gt;
	/// items" and "items". A null parameter list yields two empty strings.
	/// </summary>
	public static void ConvertParametersOrArguments(string methodTemplate, List<MemberParameter> memberParameters, string callTemplate, out string methodParameters, out string argumentList)
	{
		methodParameters = "";
		argumentList = "";

		if (memberParameters != null)
		{
			string[] callTemplateArgumentSplit = null;
			string[] methodTemplateArgumentSplit = null;

			if (methodTemplate.Length > 0 && callTemplate.Length > 0)
			{
				// Drops the first and last characters, which are the enclosing brackets of the
				// template text.
				string methodTemplateTrimmed = BracketFunctions.GetEnclosedBlock(methodTemplate, 0, methodTemplate.Length - 1);

				callTemplateArgumentSplit = StringFunctions.Split(BracketFunctions.GetEnclosedBlock(callTemplate, 0, callTemplate.Length - 1), ',', false);
				methodTemplateArgumentSplit = StringFunctions.Split(methodTemplateTrimmed, ',', false);
			}

			for (int i = 0; i < memberParameters.Count; i++)
			{
				if (i > 0)
				{
					methodParameters += ", ";
					argumentList += ", ";
				}

				string type;
				// Without a converted C# type, the parameter's VB type text is used.
				if (memberParameters[i].ConvertedCSType == null)
					type = memberParameters[i].VBType;
				else
					type = memberParameters[i].ConvertedCSType.Type;
				string rank = memberParameters[i].VBRank;

				if (callTemplateArgumentSplit != null && methodTemplateArgumentSplit != null && callTemplateArgumentSplit.Length == methodTemplateArgumentSplit.Length)
				{
					for (int j = 0; j < methodTemplateArgumentSplit.Length; j++)
					{
						type = StringFunctions.ChangeCaseSensitive(type, methodTemplateArgumentSplit[j].Trim(), callTemplateArgumentSplit[j].Trim(), false, true);

						if (rank.Length > 0)
							rank = StringFunctions.ChangeCaseSensitive(rank, methodTemplateArgumentSplit[j].Trim(), callTemplateArgumentSplit[j].Trim(), false, true);
					}
				}

				methodParameters += type + rank + memberParameters[i].TypeSuffix + " " + memberParameters[i].VBMemberName;
				argumentList += memberParameters[i].VBMemberName;
			}
		}
	}

	/// <summary>
	/// Writes "#if &lt;condition&gt;", preceded by "#define _TRUE_" when needed, for a non-empty
	/// platform namespace. AddPINCodeAfterUsingNamespace writes the matching #endif under the same
	/// condition, so the two are called as a pair for the same program.
	/// </summary>
	public static void AddPINCodeBeforeUsingNamespace(System.Text.StringBuilder sb, ClassBeingConvertedInfo program)
	{
		string platformDefinedNamespace = program.PlatformDefinedNamespace;

		if (platformDefinedNamespace.Length > 0)
		{
			if (StringFunctions.IndexOfCaseSensitive(platformDefinedNamespace, cppTrue, 0, true) > -1)
				sb.Append("\r\n#define _TRUE_");

			sb.Append("\r\n#if " + platformDefinedNamespace);
		}
	}

	public static void AddPINCodeAfterUsingNamespace(System.Text.StringBuilder sb, ClassBeingConvertedInfo program)
	{
		if (program.PlatformDefinedNamespace.Length > 0)
		{
			sb.Append("\r\n#endif");
		}
	}

	/// <summary>
	/// Closes the currently open block, if any, then opens one for the program's namespace and
	/// records it as current. For example, current "A" and program "B" produce "#endif" then "#if
	/// B", and two empty values produce nothing.
	/// </summary>
	public static void UpdatePINCode(ref string currentPlatformDefinedNamespace, System.Text.StringBuilder sb, ClassBeingConvertedInfo program)
	{
		if (currentPlatformDefinedNamespace.Length > 0)
			sb.Append("\r\n#endif");

		currentPlatformDefinedNamespace = program.PlatformDefinedNamespace;
		if (currentPlatformDefinedNamespace.Length > 0)
		{
			if (StringFunctions.IndexOfCaseSensitive(currentPlatformDefinedNamespace, cppTrue, 0, true) > -1)
				sb.Append("\r\n#define _TRUE_");

			sb.Append("\r\n#if " + currentPlatformDefinedNamespace);
		}
	}

	/// <summary>
	/// Acts only while a block is open. When the program's namespace differs, it writes #endif,
	/// plus a new #if for a non-empty namespace. The current value is then cleared whether or not
	/// the namespaces differed.
	/// </summary>
	public static void CloseChangedPINCode(ref string currentPlatformDefinedNamespace, System.Text.StringBuilder sb, ClassBeingConvertedInfo program)
	{
		if (currentPlatformDefinedNamespace.Length > 0)
		{
			string type = program.PlatformDefinedNamespace;
			if (type != currentPlatformDefinedNamespace)
			{
				sb.Append("\r\n#endif");
				if (type.Length > 0)
				{
					sb.Append("\r\n#if " + type);
				}
			}

			currentPlatformDefinedNamespace = "";
		}
	}

	/// <summary>
	/// arrayIndex is the opening bracket. Any "= value" is stripped from each comma-separated
	/// entry, and the entries are rejoined with ", ", so "[a = 1, b]" becomes "[a, b]" and "[a,b]"
	/// becomes "[a, b]".
	/// </summary>
	public static void SplitIndexers(ref string arrayName, int arrayIndex)
	{
		int dimensionEndIndex = BracketFunctions.IndexOfClosingBracket(arrayName, arrayIndex);

		if (dimensionEndIndex > -1)
		{
			string dimensions = BracketFunctions.GetEnclosedBlock(arrayName, arrayIndex, dimensionEndIndex);

			if (dimensions.Length > 0)
			{
				string replacementDimensions = "";

				string[] splitDimensions = StringFunctions.Split(dimensions, ',', false);

				for (int i = 0; i < splitDimensions.Length; i++)
				{
					string dimension = splitDimensions[i].Trim();

					if (i > 0)
						replacementDimensions += ", ";

					int equalIndex = dimension.IndexOf('=');
					if (equalIndex > -1)
						dimension = dimension.Substring(0, equalIndex).TrimEnd();

					replacementDimensions += dimension;
				}

				// Only the text between the brackets is rewritten, and only when the rejoined text
				// differs from the original.
				if (replacementDimensions != dimensions)
				{
					arrayName = StringFunctions.ReplaceAt(arrayName, arrayIndex + 1, dimensionEndIndex - arrayIndex - 1, replacementDimensions);
				}
			}
		}
	}

	/// <summary>
	/// When the class has more type parameters than the method template count, appends a template
	/// argument list of the method's generic names followed by "void" for each missing one. For
	/// example, 3 type parameters, a count of 1 and the name "T" give "&lt;T, void, void&gt;". A
	/// count of 0 gives "&lt;void, void, void&gt;" and sets noMethodTemplateArguments.
	/// </summary>
	public static void AddMissingTemplateArguments(ref string statement, out bool noMethodTemplateArguments)
	{
		noMethodTemplateArguments = false;

		int typeParameterCount = TypeParameterCounter.Current.CountTypeParameters(CodeConverter.Current.ClassName);
		if (typeParameterCount > CodeConverter.Current.MethodParameterCount)
		{
			string templateArgList = "";

			if (CodeConverter.Current.MethodParameterCount == 0)
				noMethodTemplateArguments = true;
			else
			{
				// get the argument list from the method declaration
				List<string> methodGenericArgNames = CodeConverter.Current.MethodGenericTypeArgumentNames;
				if (methodGenericArgNames != null)
				{
					foreach (string name in methodGenericArgNames)
					{
						if (templateArgList.Length > 0)
							templateArgList += ", ";
						templateArgList += name;
					}
				}
			}

			if (templateArgList.Length > 0)
				templateArgList += ", ";
			// Repeat yields "void, void, " for 2, and the trim removes the trailing separator.
			templateArgList += StringFunctions.Repeat(typeParameterCount - CodeConverter.Current.MethodParameterCount, "void, ").TrimEnd(',', ' ');

			statement += "<" + templateArgList + ">";
		}
	}

	/// <summary>
	/// Emits one closing brace per namespace level: NamespaceLevel when namespaces are used,
	/// otherwise the number of dot-separated parts of the current namespace, e.g. "A.B.C" gives 3.
	/// </summary>
	public static string NamespaceClosingBraces
	{
		get
		{
			if (Options.CPlusPlusOutputOptions.UseNamespaces)
				return StringFunctions.ClosingBraces(CodeConverter.Current.NamespaceLevel);
			else
				return StringFunctions.ClosingBraces(CodeConverter.Current.CurrentNamespace.Split('.').Length);
		}
	}

	#region - CSToCPP Table -

	/// <summary>
	/// Splits at the last period, so "System.Collections.Generic.List" gives the namespace
	/// "System.Collections.Generic" and the type "List". csType must contain a period; with none,
	/// Substring(0, -1) throws ArgumentOutOfRangeException. Names with an empty namespace part or
	/// an empty type part are not added.
	/// </summary>
	private static void AddToTypeConversionDictionary(string csType, string cppType)
	{
		int lastPeriod = csType.LastIndexOf('.');
		string namespaceName = csType.Substring(0, lastPeriod);
		string typeName = csType.Substring(lastPeriod + 1);

		if (namespaceName.Length > 0 && typeName.Length > 0)
		{
			if (_typeConversionTable.ContainsKey(csType))
				_typeConversionTable[csType] = new ClassInfo(csType, typeName, cppType);
			else
				_typeConversionTable.Add(csType, new ClassInfo(csType, typeName, cppType));

			// The short-name entry is kept from the first registration and is not removed by later
			// updates.
			if (!_collectionAbbreviationTable.ContainsKey(typeName))
				_collectionAbbreviationTable.Add(typeName, csType);
		}
	}

	/// <summary>
	/// Brings the Nullable mapping in line with the current UseStdOptional value and can be called
	/// again after that option changes. Removal affects only the conversion table.
	/// </summary>
	public static void UpdateNullableInInitializeTypeConversionDictionary()
	{
		if (Options.CPlusPlusOptions.UseStdOptional)
			AddToTypeConversionDictionary("System.Nullable", "std::optional");
		else if (_typeConversionTable.ContainsKey("System.Nullable"))
			_typeConversionTable.Remove("System.Nullable");
	}

	/// <summary>
	/// The Object entry is always present and is overwritten to std::any or Object, depending on
	/// UseStdAny.
	/// </summary>
	public static void UpdateObjectInInitializeTypeConversionDictionary()
	{
		if (Options.CPlusPlusOutputOptions.UseStdAny)
			AddToTypeConversionDictionary("System.Object", "std::any");
		else
			AddToTypeConversionDictionary("System.Object", "Object");
	}

	#endregion

	/// <summary>
	/// Moves leading Contract.Requires and Contract.Ensures lines of a method body into the header
	/// as C++ attributes, e.g. "Contract.Requires(n &gt; 0);" adds " [[expects: n &gt; 0]]". Each
	/// converted line is overwritten with "ignore". The scan stops at the first line that is not a
	/// contract or cannot be parsed.
	/// </summary>
	public static void ConvertContracts(ref string methodHeader, List<string> lines, int lineIndex)
	{
		int firstBodyLineIndex;
		if (App.CSharpToCPlusPlusMode)
		{
			int openBraceIndex;
			// In C# mode the body begins after the next "{" line; if there is none, nothing
			// changes.
			if (!StatementFunctions.FindNextLine(lines, "{", lineIndex + 1, true, false, out openBraceIndex, "", false))
				return;

			firstBodyLineIndex = openBraceIndex + 1;
		}
		else
			firstBodyLineIndex = lineIndex + 1;

		bool converted = false;
		// Starts one line early because the search begins at currentLineIndex + 1.
		int currentLineIndex = firstBodyLineIndex - 1;
		while ((currentLineIndex = CSharpStatement.GetNextCodeLineIndex(lines, currentLineIndex + 1, true)) > -1)
		{
			string line = lines[currentLineIndex].Trim();

			string contractAttribute;
			if (StringExtensions.StartsWithWordOrPhrase(line, "Contract.Requires(") || StringExtensions.StartsWithWordOrPhrase(line, "System.Diagnostics.Contracts.Contract.Requires("))
				contractAttribute = "expects";
			else if (StringExtensions.StartsWithWordOrPhrase(line, "Contract.Ensures(") || StringExtensions.StartsWithWordOrPhrase(line, "System.Diagnostics.Contracts.Contract.Ensures("))
				contractAttribute = "ensures";
			else
				break;

			int parenIndex = line.IndexOf('(');
			int closeParenIndex = BracketFunctions.IndexOfClosingBracket(line, parenIndex);
			if (closeParenIndex <= -1)
				break;

			// Wrapping the condition as an assignment lets the statement converter handle it as an
			// expression; the text after the first '=' is then taken as the converted condition.
			string assignment = "x = " + BracketFunctions.GetEnclosedBlock(line, parenIndex, closeParenIndex) + ";";
			assignment = CSharpToCPlusPlusStatementConverter.ConvertStatement(assignment, true, null, false);

			int equalIndex = assignment.IndexOf('=');
			if (equalIndex <= -1)
				break;

			string condition = assignment.Substring(equalIndex + 1).Trim().TrimEnd(';');
			methodHeader += " [[" + contractAttribute + ": " + condition + "]]";
			lines[currentLineIndex] = "ignore";
			converted = true;
		}

		// A single note is added no matter how many contracts were moved.
		if (converted)
			ConversionReport.AddNote(ConversionNoteType.ContractsConverted);
	}

	/// <summary>
	/// Only acts when UseStdOptional is on. startIndex and endIndex delimit the variable, and the
	/// text after it is rewritten. "x == nullptr" becomes "!x", "x != nullptr" and "x.HasValue"
	/// become "x", and ".Value" becomes ".value()". GetValueOrDefault becomes value_or, using
	/// defaultValue when it has no argument. "x.Equals(y)" becomes "x == y", or "x != y" when a '!'
	/// precedes it.
	/// </summary>
	public static void ConvertNullableUsage(ref string statement, string variableName, string defaultValue, ref int startIndex, ref int endIndex)
	{
		if (!Options.CPlusPlusOptions.UseStdOptional)
			return;

		// The reference is recorded with the original indices, before any edit.
		CSharpVariableInfo.RecordNullableReference(statement, startIndex, endIndex);

		// A variable at the end of the statement has nothing after it to rewrite.
		if (endIndex >= statement.Length)
			return;

		if (StringFunctions.StartsWithWordOrPhrase(statement, endIndex, "== nullptr", true, true, true))
		{
			int comparisonEndIndex = StringExtensions.IndexOfWordOrPhrase(statement, "== nullptr", endIndex) + "== nullptr".Length;
			statement = statement.Remove(endIndex, comparisonEndIndex - endIndex);
			// The inserted '!' sits before the variable, so both indices move by one.
			statement = statement.Insert(startIndex, "!");
			startIndex++;
			endIndex++;
		}
		else if (StringFunctions.StartsWithWordOrPhrase(statement, endIndex, "!= nullptr", true, true, true))
		{
			int comparisonEndIndex = StringExtensions.IndexOfWordOrPhrase(statement, "!= nullptr", endIndex) + "!= nullptr".Length;
			statement = statement.Remove(endIndex, comparisonEndIndex - endIndex);
		}
		else if (StringFunctions.StartsWithWordOrPhrase(statement, endIndex, ".HasValue", false, true, true))
			statement = statement.Remove(endIndex, ".HasValue".Length);
		else if (StringFunctions.StartsWithWordOrPhrase(statement, endIndex, ".Value", false, true, true))
			statement = StringFunctions.ReplaceAt(statement, endIndex, ".Value".Length, ".value()");
		else if (StringFunctions.StartsWithWordOrPhrase(statement, endIndex, ".GetValueOrDefault()", false, true, true))
			statement = StringFunctions.ReplaceAt(statement, endIndex, ".GetValueOrDefault()".Length, ".value_or(" + defaultValue + ")");
		else if (StringFunctions.StartsWithWordOrPhrase(statement, endIndex, ".GetValueOrDefault(", false, true, true))
			statement = StringFunctions.ReplaceAt(statement, endIndex, ".GetValueOrDefault(".Length, ".value_or(");
		else if (StringFunctions.StartsWithWordOrPhrase(statement, endIndex, ".Equals(", false, true, true))
		{
			int parenIndex = statement.IndexOf('(', endIndex);
			int closeParenIndex = BracketFunctions.IndexOfClosingBracket(statement, parenIndex);
			if (closeParenIndex > -1)
			{
				// The closing parenthesis is removed first; it lies after endIndex, so the later
				// edits at endIndex keep valid positions.
				statement = statement.Remove(closeParenIndex, 1);
				// For "!x.Equals(y)", the '!' is removed and ".Equals(" becomes " != ". Spacing is
				// then normalized, and the variable is found again from the '!' position because
				// those edits shift it.
				if (StringFunctions.PreviousNonSpaceChar(statement, startIndex - 1) == '!')
				{
					statement = StringFunctions.ReplaceAt(statement, endIndex, ".Equals(".Length, " != ");
					int notIndex = statement.LastIndexOf('!', startIndex - 1);
					statement = statement.Remove(notIndex, 1);
					StringFunctions.NormalizeSpacing(ref statement);
					startIndex = StringFunctions.IndexOfCaseSensitive(statement, variableName, notIndex, true);
					endIndex = startIndex + variableName.Length;
				}
				else
					statement = StringFunctions.ReplaceAt(statement, endIndex, ".Equals(".Length, " == ");
			}
		}
	}
}
