/*
 * Rewrites Java library usage in single lines of source text into C++ spellings, by finding
 * substrings and balanced brackets rather than by parsing whole programs. The static constructor
 * fills tables that map Math and Character methods and Java library types to C++ names.
 * ReplaceTypeNames and GetCppTypeName read the type tables. Each Convert method handles one
 * library area, such as console I/O, formatting, math, strings, collections or functional
 * interfaces; it takes the line by reference and, for calls on an instance, the start and end
 * offsets of that instance's name. AddInitializer collects field and block initializers under the
 * current namespace key, and MemberInitializerList and WriteInitializerMethod later emit them.
 * Reset clears that per-namespace state, while the type tables persist and are adjusted by
 * UpdateOptionalMapping and UpdateObjectMapping.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// All state is static, so every caller shares the same tables and initializer lists. The
/// initializer collections are keyed by the namespace name read from _g3777._g3778._g2715 at the
/// moment of each call, so calls must happen while the intended namespace is current.
/// </summary>
internal static class JavaLibraryConverter
{
	private static readonly Dictionary<string, string> MathMethods = new Dictionary<string, string>(); //java.lang.Math class methods with different names in C++
	private static readonly Dictionary<string, string> CharacterMethods = new Dictionary<string, string>(); //java.lang.Character methods with different names in C++
	/// <summary>
	/// Keyed by the fully qualified Java name, e.g. "java.util.ArrayList". Each value also keeps
	/// the package and the simple name, so ReplaceTypeNames can match the dotted, "::"-scoped and
	/// bare spellings of one type from a single entry.
	/// </summary>
	private static readonly Dictionary<string, TypeMapping> TypeMappings = new Dictionary<string, TypeMapping>();
	/// <summary>
	/// Maps a simple name such as "ArrayList" back to the full Java name registered first under it.
	/// GetCppTypeName uses it to resolve unqualified names. A later registration with the same
	/// simple name never overwrites the entry.
	/// </summary>
	private static readonly Dictionary<string, string> SimpleTypeNames = new Dictionary<string, string>();
	private static readonly Dictionary<string, List<MemberInitializer>> MemberInitializers = new Dictionary<string, List<MemberInitializer>>(); //namespace, instance variable initializers
	private static readonly Dictionary<string, List<InitializerBlockItem>> InitializerBlockItems = new Dictionary<string, List<InitializerBlockItem>>(); //namespace, initializer block items
	/// <summary>
	/// Namespace keys for which WriteInitializerMethod has already emitted a method;
	/// HasInitializerMethod reads it and Reset clears it.
	/// </summary>
	private static readonly HashSet<string> NamespacesWithInitializerMethod = new HashSet<string>();
	/// <summary>
	/// Temporary name that ConvertStringBuilderMethods writes in place of a StringBuilder toString
	/// call. ConvertValueOfAndToString changes it back to "toString" only as its very last step,
	/// after all of its own toString scans have run.
	/// </summary>
	private const string StringBuilderToStringMarker = "stringBuilderToString";
	
	/// <summary>
	/// Runs once per process. Reset does not touch these tables, so they last across conversions.
	/// Dictionary.Add throws on a repeated key, so each Java method name may appear only once in
	/// these lists.
	/// </summary>
	static JavaLibraryConverter()
	{
		MathMethods.Add("abs", "std::abs");
		MathMethods.Add("acos", "std::acos");
		MathMethods.Add("asin", "std::asin");
		MathMethods.Add("atan", "std::atan");
		MathMethods.Add("atan2", "std::atan2");
		MathMethods.Add("cbrt", "std::cbrt");
		MathMethods.Add("ceil", "std::ceil");
		MathMethods.Add("cos", "std::cos");
		MathMethods.Add("cosh", "std::cosh");
		MathMethods.Add("exp", "std::exp");
		MathMethods.Add("expm1", "std::expm1");
		MathMethods.Add("floor", "std::floor");
		MathMethods.Add("hypot", "std::hypot");
		MathMethods.Add("IEEEremainder", "std::remainder");
		MathMethods.Add("log", "std::log");
		MathMethods.Add("log10", "std::log10");
		MathMethods.Add("log1p", "std::log1p");
		// max and min are the two entries that ConvertMathMembers renames without calling
		// includes._g284.
		MathMethods.Add("max", "std::max");
		MathMethods.Add("min", "std::min");
		MathMethods.Add("pow", "std::pow");
		MathMethods.Add("sin", "std::sin");
		MathMethods.Add("sinh", "std::sinh");
		MathMethods.Add("sqrt", "std::sqrt");
		MathMethods.Add("tan", "std::tan");
		MathMethods.Add("tanh", "std::tanh");
		
		// Each Character method maps to the matching C classification or case function in the std
		// namespace. ConvertCharacterMethods applies this table to the line.
		CharacterMethods.Add("isDigit", "std::isdigit");
		CharacterMethods.Add("isISOControl", "std::iscntrl");
		CharacterMethods.Add("isLetter", "std::isalpha");
		CharacterMethods.Add("isLetterOrDigit", "std::isalnum");
		CharacterMethods.Add("isLowerCase", "std::islower");
		CharacterMethods.Add("isUpperCase", "std::isupper");
		CharacterMethods.Add("isWhitespace", "std::isspace");
		CharacterMethods.Add("toLowerCase", "std::tolower");
		CharacterMethods.Add("toUpperCase", "std::toupper");

		// Type mappings are built last, after both method tables are filled.
		AddTypeMappings();
	}
	
	/// <summary>
	/// Clears only the per-namespace initializer state. The type and method tables built in the
	/// static constructor stay as they are, along with any change made by UpdateOptionalMapping or
	/// UpdateObjectMapping.
	/// </summary>
	public static void Reset()
	{
		MemberInitializers.Clear();
		InitializerBlockItems.Clear();
		NamespacesWithInitializerMethod.Clear();
	}

	/// <summary>
	/// Gives the indentation for code inside a namespace. It is empty when the source has no
	/// namespace, and the single indent string _g3413._g3422 when an option flag is set. Otherwise
	/// the helper receives the number of dot-separated parts in the name read from
	/// _g3777._g3778._g2712; for "com.example.app" that number is 3.
	/// </summary>
	public static string GetNamespaceIndent(bool sourceHasNamespace)
	{
		if (sourceHasNamespace)
		{
			if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g931)
				return _g3413._g3422;
			return _g2749.Copyright_LorriVik_g2821(_g3777._g3778._g2712.Split('.').Length);
		}
		return "";
	}
	
	/// <summary>
	/// Returns true only when an option flag is on, the expression contains "requires", and one of
	/// three concept names occurs in it. The plain ordinal Contains check is a quick filter that
	/// runs before the three helper searches.
	/// </summary>
	public static bool HasConstraintRequirement(string expression)
	{
		if (Options.Copyright_LorriVik_g906._g920 && expression.Contains("requires"))
		{
			if (_g2749.Copyright_LorriVik_g2796(expression, "std::derived_from", 0, true) > -1 ||
				_g2749.Copyright_LorriVik_g2796(expression, "std::default_constructible", 0, true) > -1 ||
				_g2749.Copyright_LorriVik_g2796(expression, "std::default_initializable", 0, true) > -1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Splits the Java name at the first dot that is followed by an uppercase letter:
	/// "java.util.Map" gives package "java.util" and simple name "Map". A name with no such dot,
	/// for example "String", is ignored without error. Registering a full name again replaces its
	/// earlier mapping, which lets UpdateObjectMapping switch the Object target in place.
	/// </summary>
	private static void AddTypeMapping(string javaTypeName, string cppTypeName)
	{
		string namespaceName = "";
		string simpleName = "";
		int dotIndex = -1;
		// Scans the dots from left to right and stops at the first one that starts an uppercase
		// segment. So "java.util.Map.Entry" would yield package "java.util" and simple name
		// "Map.Entry".
		while ((dotIndex = javaTypeName.IndexOf('.', dotIndex + 1)) > -1)
		{
			if (char.IsUpper(javaTypeName[dotIndex + 1]))
			{
				namespaceName = javaTypeName.Substring(0, dotIndex);
				simpleName = javaTypeName.Substring(dotIndex + 1);
				break;
			}
		}
		// Both parts must be non-empty. A lowercase-only dotted name never sets them, so nothing
		// is stored for it.
		if (namespaceName.Length > 0 && simpleName.Length > 0)
		{
			if (TypeMappings.ContainsKey(javaTypeName))
				TypeMappings[javaTypeName] = new TypeMapping(namespaceName, javaTypeName, simpleName, cppTypeName);
			else
				TypeMappings.Add(javaTypeName, new TypeMapping(namespaceName, javaTypeName, simpleName, cppTypeName));
			// The first full name registered under a simple name keeps it. A second type sharing
			// that simple name is reachable only by its full name.
			if (!SimpleTypeNames.ContainsKey(simpleName))
				SimpleTypeNames.Add(simpleName, javaTypeName);
		}
	}

	/// <summary>
	/// Optional and Object come first because their targets depend on options. Both update methods
	/// are public, so they can be called again later to bring those two mappings in line with
	/// changed options.
	/// </summary>
	private static void AddTypeMappings()
	{
		UpdateOptionalMapping();
		UpdateObjectMapping();

		// java.lang.Class maps to std::type_info, which is why ConvertClassMethods renames
		// hashCode and getSimpleName to that type's hash_code and name.
		AddTypeMapping("java.lang.Class", "std::type_info");
		AddTypeMapping("java.lang.RuntimeException", "std::runtime_error");
		AddTypeMapping("java.lang.Throwable", "std::runtime_error");
		AddTypeMapping("java.lang.Exception", "std::runtime_error");
		AddTypeMapping("java.lang.IllegalArgumentException", "std::invalid_argument");
		AddTypeMapping("java.lang.IndexOutOfBoundsException", "std::out_of_range");
		AddTypeMapping("java.lang.ArrayIndexOutOfBoundsException", "std::out_of_range");
		// StringBuilder and StringBuffer both map to a C++ type named StringBuilder rather than to
		// a standard type.
		AddTypeMapping("java.lang.StringBuilder", "StringBuilder");
		AddTypeMapping("java.lang.StringBuffer", "StringBuilder");
		AddTypeMapping("java.util.TreeMap", "std::map");
		AddTypeMapping("java.util.ArrayList", "std::vector");
		AddTypeMapping("java.util.Vector", "std::vector");
		// Several Java types share one C++ container: List, Vector, ArrayList and Iterable all
		// become std::vector, and Deque, Queue, LinkedList and ArrayDeque all become std::list.
		// The converted code therefore no longer shows which of them the source used.
		AddTypeMapping("java.util.List", "std::vector");
		AddTypeMapping("java.lang.Iterable", "std::vector");
		AddTypeMapping("java.util.LinkedList", "std::list");
		AddTypeMapping("java.util.Deque", "std::list");
		AddTypeMapping("java.util.Queue", "std::list");
		AddTypeMapping("java.util.ArrayDeque", "std::list");
		AddTypeMapping("java.util.Hashtable", "std::unordered_map");
		AddTypeMapping("java.util.HashMap", "std::unordered_map");
		AddTypeMapping("java.util.Map", "std::unordered_map");
		AddTypeMapping("java.util.Stack", "std::stack");
		AddTypeMapping("java.util.TreeSet", "std::set");
		AddTypeMapping("java.util.HashSet", "std::unordered_set");
		// String is registered last, so its simple name "String" maps to std::wstring through
		// SimpleTypeNames as well.
		AddTypeMapping("java.lang.String", "std::wstring");
	}

	/// <summary>
	/// Adds or removes the Optional mapping to match the current option. On removal, the
	/// simple-name entry is dropped only if it still points to java.util.Optional, so another type
	/// registered under "Optional" is kept.
	/// </summary>
	public static void UpdateOptionalMapping()
	{
		if (Options._g3612._g3614)
			AddTypeMapping("java.util.Optional", "std::optional");
		else if (TypeMappings.ContainsKey("java.util.Optional"))
		{
			TypeMappings.Remove("java.util.Optional");
			if (SimpleTypeNames.ContainsKey("Optional") && SimpleTypeNames["Optional"] == "java.util.Optional")
				SimpleTypeNames.Remove("Optional");
		}
	}

	/// <summary>
	/// Object maps to std::any when the option is set, and otherwise to a type named Object.
	/// ConvertObjectMethods tests the same option flag to decide whether to produce std::any_cast.
	/// </summary>
	public static void UpdateObjectMapping()
	{
		if (Options.Copyright_LorriVik_g906._g933)
			AddTypeMapping("java.lang.Object", "std::any");
		else
			AddTypeMapping("java.lang.Object", "Object");
	}
	
	/// <summary>
	/// Tries the full name first, then the simple name through SimpleTypeNames. On the simple-name
	/// path GetCppName still receives the unqualified name, so its extra checks can return empty.
	/// An unknown name gives an empty string, which callers must read as "no mapping".
	/// </summary>
	public static string GetCppTypeName(string javaTypeName)
	{
		if (TypeMappings.ContainsKey(javaTypeName))
			return TypeMappings[javaTypeName].GetCppName(javaTypeName);
		if (SimpleTypeNames.ContainsKey(javaTypeName))
		{
			string fullName = SimpleTypeNames[javaTypeName];
			return TypeMappings[fullName].GetCppName(javaTypeName);
		}
		return "";
	}

	/// <summary>
	/// For each mapped type whose simple name occurs in the line, replaces three spellings in turn:
	/// the dotted full name, the same name with "::" separators, and the bare simple name. An
	/// occurrence followed by '.' or ':' is left alone, because it qualifies something else. The
	/// qualified passes run first, so a name like "java.util.ArrayList" is replaced whole before
	/// the bare pass looks for "ArrayList".
	/// </summary>
	public static void ReplaceTypeNames(ref string line)
	{
		foreach (string javaTypeName in TypeMappings.Keys)
		{
			string simpleName = TypeMappings[javaTypeName].SimpleName;

			// Every full name ends with its simple name, so a line that lacks the simple name
			// cannot contain any spelling of this type and is skipped with one ordinal check.
			if (line.Contains(simpleName))
			{
				string cppTypeName = TypeMappings[javaTypeName].CppName;

				// An empty C++ name means there is nothing to write, so the type is skipped even
				// though it occurs in the line.
				if (cppTypeName.Length == 0)
					continue;

				int fullIndex = -1;
				// Each search starts one character after the previous hit, so the loop ends when
				// no further occurrence is found. If App._g69 becomes true, the whole method
				// returns at once, leaving the line partly converted.
				while ((fullIndex = _g2749.Copyright_LorriVik_g2796(line, javaTypeName, fullIndex + 1, true)) > -1)
				{
					if (App._g69)
						return;

					// The character after the match decides. For example, in
					// "java.lang.String.valueOf" the '.' after "java.lang.String" shows it
					// qualifies a member, so it is not replaced.
					char nextChar = _g2749.Copyright_LorriVik_g2811(line, fullIndex + javaTypeName.Length);
					switch (nextChar)
					{
						case '.':
						case ':': //namespace ref. NOT a type.
							break;
						default:
							line = _g2749._g2790(line, fullIndex, javaTypeName.Length, cppTypeName);
							// When App._g3 is set, every inserted C++ name is also passed to a
							// second call, in all three passes.
							if (App._g3)
								Copyright_LorriVik_g116._g119(cppTypeName);
							break;
					}
				}

				if (javaTypeName.IndexOf('.') > -1) //when the Java code uses a fully qualified name
				{
					// For example, "java.util.HashMap" becomes "java::util::HashMap", which covers
					// lines where the qualified name is already written with C++ scope separators.
					string scopedName = javaTypeName.Replace(".", "::");

					int scopedIndex = -1;
					while ((scopedIndex = _g2749.Copyright_LorriVik_g2796(line, scopedName, scopedIndex + 1, true)) > -1)
					{
						if (App._g69)
							return;

						char nextChar = _g2749.Copyright_LorriVik_g2811(line, scopedIndex + scopedName.Length);
						switch (nextChar)
						{
							case '.':
							case ':': //namespace ref. NOT a type.
								break;
							default:
								line = _g2749._g2790(line, scopedIndex, scopedName.Length, cppTypeName);
								if (App._g3)
									Copyright_LorriVik_g116._g119(cppTypeName);
								break;
						}
					}
				}

				// The bare-name pass runs last, on text in which the qualified spellings have
				// already been replaced.
				int simpleIndex = -1;
				while ((simpleIndex = _g2749.Copyright_LorriVik_g2796(line, simpleName, simpleIndex + 1, true)) > -1)
				{
					if (App._g69)
						return;

					bool isLibraryName = false;
					switch (_g2749.Copyright_LorriVik_g2811(line, simpleIndex + simpleName.Length))
					{
						case '.':
						case ':': //namespace ref. NOT a type.
							break;
						default:
							// When the check on _g3893._g3778 accepts the simple name, the rest of
							// this type's bare-name occurrences on the line are left alone.
							// GetCppName uses the same check to return an empty name.
							if (_g3893._g3778.Copyright_LorriVik_g2846(simpleName))
							{
								isLibraryName = true;
								break;
							}
							// Otherwise the _g2577._g2580 check on the match position decides
							// whether this particular bare occurrence is rewritten; a rejected
							// occurrence is skipped and the search moves on.
							if (_g2577._g2580(line, simpleIndex, simpleName, false))
							{
								line = _g2749._g2790(line, simpleIndex, simpleName.Length, cppTypeName);
								if (App._g3)
									Copyright_LorriVik_g116._g119(cppTypeName);
							}
							break;
					}
					if (isLibraryName)
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Handles System.in.read and one Scanner form. An assignment whose right side is exactly "new
	/// Scanner(System.in).nextLine()" becomes "std::getline(std::wcin, name)", which replaces the
	/// whole assignment. When useMemberInitializers is set, the left side is also appended to
	/// initBuilder as a standalone declaration, so that getline has an existing variable to fill.
	/// </summary>
	public static void ConvertConsoleInput(ref string line, bool useNamespaceStd, bool useMemberInitializers, StringBuilder initBuilder)
	{
		// Every pattern handled here contains a dot, so a line without one returns at once. The
		// same early return guards several other converters below.
		if (line.IndexOf('.') == -1)
			return;

		// Under useNamespaceStd a bare "in.read" is first expanded to "System.in.read", so the
		// next rule covers both spellings.
		if (useNamespaceStd)
			line = _g2749._g2792(line, "in.read", "System.in.read", false, true);

		line = _g2749._g2792(line, "System.in.read", "std::getwchar", true, true);
		line = _g2749._g2792(line, "new java.util.Scanner(System.in).nextLine()", "new Scanner(System.in).nextLine()", true, true); //currently only this one syntax conversion of Scanner is supported

		int scannerIndex = _g2749.Copyright_LorriVik_g2796(line, "new Scanner(System.in).nextLine()", 0, true);
		// Only an assignment is converted: the character that _g2749._g2813 reads before the
		// Scanner expression must be '='.
		if (scannerIndex > -1 && _g2749._g2813(line, scannerIndex - 1) == '=')
		{
			// LastIndexOf, searching backward from the match, finds that '=' even when spaces
			// separate it from the expression.
			int equalsIndex = line.LastIndexOf('=', scannerIndex);
			string target = line.Substring(0, equalsIndex).Trim();
			string variableName;
			// With member initializers the target may be a full declaration such as "String name",
			// so _g2169._g2175 derives the variable name from it. Without them, the whole trimmed
			// target text is used as the name.
			if (useMemberInitializers)
				variableName = _g2169._g2175(target, -1);
			else
				variableName = target;
			// An empty derived name leaves the line unchanged.
			if (variableName.Length > 0)
			{
				int replaceStart = _g630.Copyright_LorriVik_g641(line, target, equalsIndex);
				// The replaced span runs from the start of the target to just past "nextLine()",
				// so the statement's trailing ';' is kept.
				int replaceEnd = _g630._g639(line, "nextLine()", scannerIndex) + "nextLine()".Length;
				if (useMemberInitializers)
				{
					// Example: for "String name = new Scanner(System.in).nextLine();", the text
					// "String name;" is appended to initBuilder.
					string declaration = line.Substring(0, equalsIndex).TrimEnd() + ";";
					initBuilder.Append("\r\n" + declaration);
				}
				line = _g2749._g2790(line, replaceStart, replaceEnd - replaceStart, "std::getline(std::wcin, " + variableName + ")");
			}
		}
	}
	
	/// <summary>
	/// Turns a print or println call into a std::wcout chain. With no arguments, println becomes
	/// "std::wcout &lt;&lt; std::endl;" at the line's indentation, and print is left as it is. With
	/// one argument, each top-level '+' becomes "&lt;&lt;". With two or more arguments, only the
	/// method names are swapped.
	/// </summary>
	public static void ConvertConsoleOutput(ref string line, bool useNamespaceStd)
	{
		if (useNamespaceStd)
		{
			line = _g2749._g2792(line, "out.print", "System.out.print", false, true);
			line = _g2749._g2792(line, "out.println", "System.out.println", false, true);
		}
		bool isPrint = _g2749._g2773(line, 0, "System.out.print(", true, false, true);
		bool isPrintln = _g2749._g2773(line, 0, "System.out.println(", true, false, true);
		if (isPrint || isPrintln)
		{
			// "System.out.print" is also the start of "System.out.println", so this one search
			// finds where either call begins.
			int callIndex = _g630._g639(line, "System.out.print");
			int openParen = line.IndexOf('(', callIndex);
			int closeParen = _g167._g175(line, openParen);
			// With no matching close paren, the call is left untouched.
			if (closeParen == -1)
				return;
			string arguments = _g167._g173(line, openParen, closeParen);
			if (arguments.Length == 0) //when System.out.print() or System.out.println() is called with no parameters
			{
				// print() with no arguments writes nothing, so only println produces output. The
				// new text keeps only the leading whitespace returned by _g2749._g2767 and drops
				// the rest of the line.
				if (isPrintln)
					line = _g2749._g2767(line) + "std::wcout << std::endl;";
				return;
			}
			// Arguments are split at commas, presumably ignoring commas nested in brackets or
			// literals; the count then picks one of three shapes.
			string[] argumentList = _g2749._g2794(arguments, ',', false);
			if (argumentList.Length == 1) //when System.out.print() or System.out.println() is called with one parameter
			{
				string expression = argumentList[0].Trim();

				int plusIndex = -1;
				// Scans '+' from left to right. For "++" the index moves one extra step, so
				// neither plus is rewritten. Pluses inside square or round brackets are kept, so
				// "a[i+1]" and "f(x+y)" are left intact.
				while ((plusIndex = _g2749._g2795(expression, '+', plusIndex + 1)) > -1)
				{
					if (plusIndex + 1 < expression.Length && expression[plusIndex + 1] == '+')
						plusIndex++;
					else if (!_g167.Copyright_LorriVik_g186(expression, plusIndex, _g165.Square) && !_g167.Copyright_LorriVik_g186(expression, plusIndex, _g165.Round))
						expression = _g2749._g2790(expression, plusIndex, 1, "<<");
				}
				
				// Example: the argument "\"x=\" + x" becomes "std::wcout << \"x=\" << x", and
				// println appends " << std::endl". The replaced span runs from callIndex through
				// the close paren, so the following ';' stays.
				string output = "std::wcout << " + expression;
				if (isPrintln)
					output += " << std::endl";
				line = _g2749._g2790(line, callIndex, 1 + closeParen - callIndex, output);
				return;
			}
			// With two or more arguments no stream chain is built; only the call names are
			// replaced, print by std::wcout.put and println by puts.
			if (argumentList.Length >= 2)
			{
				if (_g2749.Copyright_LorriVik_g2796(line, "System.out.print", 0, true) > -1)
					line = _g2749._g2792(line, "System.out.print", "std::wcout.put", true, true);
				if (_g2749.Copyright_LorriVik_g2796(line, "System.out.println", 0, true) > -1)
					line = _g2749._g2792(line, "System.out.println", "puts", true, true);
			}
		}
	}

	/// <summary>
	/// Reports a to-do note for each Java specifier that names an argument index with digits and
	/// '$'. In "%2$s" the run of digits stops at '$', so the Substring call yields "2$" for the
	/// message. The pattern is only inspected, never converted.
	/// </summary>
	private static void CheckArgumentIndexes(string pattern)
	{
		int percentIndex = -1;
		while ((percentIndex = _g630._g639(pattern, "%", percentIndex + 1)) > -1)
		{
			if (App._g69)
				return;

			// The pattern is a local copy, so dropping the second '%' of "%%" affects only this
			// scan. The next search starts just after the remaining '%', so the escaped percent is
			// never read as the start of a specifier.
			if (pattern[percentIndex + 1] == '%')
				pattern = pattern.Remove(percentIndex + 1, 1);
			else
			{
				for (int charIndex = percentIndex + 1; charIndex < pattern.Length; charIndex++)
				{
					// The first non-digit after '%' ends the check: '$' means an index was given,
					// and any other character means there is no index.
					if (!char.IsDigit(pattern[charIndex]))
					{
						if (pattern[charIndex] == '$')
						{
							string argumentIndex = pattern.Substring(percentIndex + 1, charIndex - percentIndex);
							Copyright_LorriVik_g2521._g2544(_g2520.ToDo, "Unlike Java, C++ does not allow you to specify the argument index (e.g., " + argumentIndex + ") in format specifiers:");
						}
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Renames System.out.printf, or out.printf under useNamespaceStd, to printf. When the call has
	/// several arguments and the first starts with a quote, that literal is checked for argument
	/// indexes, which are only reported. The format text itself is not translated.
	/// </summary>
	public static void ConvertPrintf(ref string line, bool useNamespaceStd)
	{
		if (useNamespaceStd)
			line = _g2749._g2792(line, "out.printf", "System.out.printf", false, true);

		int printfIndex = _g2749.Copyright_LorriVik_g2796(line, "System.out.printf", 0, true);
		if (printfIndex > -1)
		{
			line = _g2749._g2792(line, "System.out.printf", "printf", false, true);
			// The rename starts at printfIndex, so the character 6 places after it, just past
			// "printf", must be '(' for a real call.
			if (_g2749.Copyright_LorriVik_g2811(line, printfIndex + "printf".Length) == '(')
			{
				int openParen = line.IndexOf('(', printfIndex);
				string arguments = _g167._g172(line, openParen);
				if (arguments.Length > 0)
				{
					string[] argumentList = _g2749._g2794(arguments, ',', false);
					// Only a format written as a string literal can be inspected; a format held in
					// a variable is left unchecked.
					if (argumentList.Length > 1 && _g2749._g2773(argumentList[0], 0, "\"", true, true, true))
						CheckArgumentIndexes(argumentList[0].Trim());
				}
			}
		}
	}

	/// <summary>
	/// Replaces Character.isDigit and similar calls with the functions from the table. Under
	/// useNamespaceStd each bare method name is first qualified with "Character.", so one rule
	/// handles both spellings; that is also why the loop runs even when "Character." does not
	/// occur.
	/// </summary>
	public static void ConvertCharacterMethods(ref string line, bool useNamespaceStd)
	{
		if (line.IndexOf('.') == -1)
			return;
		if (_g2749.Copyright_LorriVik_g2796(line, "Character.", 0, true) > -1 || useNamespaceStd)
		{
			foreach (string methodName in CharacterMethods.Keys)
			{
				if (useNamespaceStd)
					line = _g2749._g2792(line, methodName, "Character." + methodName, true, true);
				if (_g2749.Copyright_LorriVik_g2796(line, "Character." + methodName, 0, true) > -1)
					line = _g2749._g2792(line, "Character." + methodName, CharacterMethods[methodName], true, true);
			}
		}
	}
	
	/// <summary>
	/// Handles each String.format( call in the line. A call with one argument is unwrapped to that
	/// argument alone: String.format("hi") becomes "hi". When more arguments follow a pattern that
	/// _g3154._g3202 accepts, one option produces std::format with a translated pattern. Without
	/// that option, a pattern made only of plain %s specifiers becomes the string helper's
	/// formatSimple. Other calls keep their Java form.
	/// </summary>
	public static void ConvertStringFormat(ref string line)
	{
		int formatIndex = -1;
		while ((formatIndex = _g2749.Copyright_LorriVik_g2796(line, "String.format(", formatIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openParen = line.IndexOf('(', formatIndex);
			// An unbalanced call ends the whole method, leaving any later String.format calls on
			// the line unconverted.
			int closeParen = _g167._g175(line, openParen);
			if (closeParen == -1)
				return;

			string arguments = _g167._g173(line, openParen, closeParen);
			// An empty argument list is skipped, and the search moves on to the next occurrence.
			if (arguments.Length == 0)
				continue;

			string[] argumentList = _g2749._g2794(arguments, ',', false);
			if (argumentList.Length == 1)
			{
				// The removals go from right to left, close paren first, so each earlier index
				// stays valid while later characters are removed.
				line = line.Remove(closeParen, 1);
				line = line.Remove(openParen, 1);
				line = line.Remove(formatIndex, "String.format".Length);
			}
			else
			{
				string pattern = argumentList[0].Trim();

				if (_g3154._g3202(pattern))
				{
					if (Options.Copyright_LorriVik_g906._g922)
					{
						string stdFormatPattern = ToStdFormatPattern(pattern);
						// A pattern that comes back unchanged could not be converted, so the call
						// is left in its Java form.
						if (stdFormatPattern != pattern)
						{
							// The pattern is rewritten before the call name. The pattern lies
							// after formatIndex, so changing its length does not move formatIndex.
							line = _g2749.Copyright_LorriVik_g2791(line, pattern, stdFormatPattern, false, false, true);
							line = _g2749._g2790(line, formatIndex, "String.format".Length, "std::format");
						}
					}
					else
					{
						// Checks that every specifier is an 's' preceded only by digits or '$', as
						// in "%s" or "%1$s". Any other character, such as 'd' or '-', clears
						// onlySimpleSpecifiers, and "%%" is stepped over.
						bool onlySimpleSpecifiers = true;
						bool hasStringSpecifier = false;
						int percentIndex = -1;
						while ((percentIndex = pattern.IndexOf('%', percentIndex + 1)) > -1)
						{
							if (App._g69)
								return;

							// A '%' as the last character of the pattern is ignored.
							if (percentIndex + 1 < pattern.Length)
							{
								if (pattern[percentIndex + 1] == '%')
									percentIndex++;
								else
								{
									for (int charIndex = percentIndex + 1; charIndex < pattern.Length; charIndex++)
									{
										if (pattern[charIndex] == 's')
										{
											hasStringSpecifier = true;
											break;
										}
										if (pattern[charIndex] != '$' && !char.IsDigit(pattern[charIndex]))
										{
											onlySimpleSpecifiers = false;
											break;
										}
									}
								}
							}
						}
						// Needs at least one %s and no specifier of any other kind; otherwise the
						// call is left unchanged.
						if (hasStringSpecifier && onlySimpleSpecifiers)
						{
							if (argumentList.Length > 4) //use vector version if > 3 data args
							{
								bool mixedTypes = false;
								string firstType = null;
								string firstTypeArguments = null;
								string firstTypeSuffix = null;
								string dataArguments = "";
								// All data arguments must report the same type, type arguments and
								// suffix from _g3154._g2862, because one std::vector needs one
								// element type. An argument whose type cannot be determined counts
								// as mixed.
								for (int argumentIndex = 1; argumentIndex < argumentList.Length; argumentIndex++)
								{
									if (_g3154._g2862(argumentList[argumentIndex].Trim(), out string argumentType, out string argumentTypeArguments, out string argumentTypeSuffix, false, false))
									{
										if (firstType == null)
										{
											firstType = argumentType;
											firstTypeArguments = argumentTypeArguments;
											firstTypeSuffix = argumentTypeSuffix;
										}
										else if (firstType != argumentType || firstTypeArguments != argumentTypeArguments || firstTypeSuffix != argumentTypeSuffix)
										{
											mixedTypes = true;
											break;
										}
										// argumentIndex starts at 1, so the separator goes before
										// every argument except the first, giving "a, b, c, d".
										if (argumentIndex > 1)
											dataArguments += ", ";
										dataArguments += argumentList[argumentIndex].Trim();
									}
									else
									{
										mixedTypes = true;
										break;
									}
								}
								// With mixed types the call stays as written and a note is
								// reported.
								if (mixedTypes)
									Copyright_LorriVik_g2521._g2544(_g234.StringFormatGreaterThanThreeDataArguments);
								else
								{
									// This call with StringHelper accompanies every string helper
									// reference this file writes.
									_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
									// The inside of the parentheses is replaced before the name,
									// because openParen and closeParen lie after formatIndex.
									// Example: with four int arguments, String.format("%s %s %s
									// %s", a, b, c, d) becomes formatSimple("%s %s %s %s",
									// std::vector<int> {a, b, c, d}) on the string helper class.
									line = _g2749._g2790(line, openParen + 1, closeParen - openParen - 1, pattern + ", std::vector<" + firstType + firstTypeArguments + firstTypeSuffix + "> {" + dataArguments + "}");
									line = _g2749._g2790(line, formatIndex, "String.format".Length, HelperClassesJavaToCPlus.StringHelperClassName + "::formatSimple");
								}
							}
							else //use variadic version if <= 3 data args
							{
								// With at most three data arguments, only the name is changed and
								// the arguments are passed on one by one.
								_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
								line = _g2749._g2790(line, formatIndex, "String.format".Length, HelperClassesJavaToCPlus.StringHelperClassName + "::formatSimple");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Translates a Java format pattern into std::format syntax. Literal braces are doubled first,
	/// because std::format treats single braces as field delimiters. Each Java specifier is then
	/// parsed by _g2293._g2349 and replaced with a "{index:spec}" field. The input comes back
	/// unchanged when any conversion is unsupported, and an empty string comes back if App._g69
	/// stops the scan.
	/// </summary>
	private static string ToStdFormatPattern(string pattern)
	{
		string result = pattern;
		result = result.Replace("{", "{{");
		result = result.Replace("}", "}}");
		int argumentNumber = 1; //the next data argument index to use for generic formatting
		int percentIndex = -1;
		while ((percentIndex = result.IndexOf('%', percentIndex + 1)) > -1)
		{
			if (App._g69)
				return "";

			if (percentIndex + 1 < result.Length)
			{
				// "%%" is reduced to a single '%'. The next search starts one past that '%', so it
				// is not read again.
				if (result[percentIndex + 1] == '%')
					result = result.Remove(percentIndex + 1, 1);
				else
				{
					// argumentNumber is passed in, so a specifier without its own index can be
					// numbered in sequence. The parser returns the specifier's last position, the
					// flags, width, precision, index and conversion letter.
					_g2293._g2349(ref result, percentIndex, argumentNumber, out int specifierEnd, out bool leftAlign, out int argumentIndex, out string width, out string precision, out bool zeroPad, out char conversion);
					
					char stdConversion;
					switch (conversion)
					{
						// A specifier with no conversion letter is written with 's'.
						case '\0':
							stdConversion = 's';
							break;
						// These letters pass through unchanged; std::format accepts each of them
						// as a presentation type.
						case 'A':
						case 'B':
						case 'E':
						case 'G':
						case 'X':
						case 'a':
						case 'b':
						case 'c':
						case 'd':
						case 'e':
						case 'f':
						case 'g':
						case 'o':
						case 's':
						case 'x':
							stdConversion = conversion;
							break;
						default:
							// Any other letter, such as 'n' or 'h', is reported before the early
							// return below.
							Copyright_LorriVik_g2521._g2544(_g234.JavaFormatSpecifierCannotBeConverted);
							// The whole pattern is abandoned at the first unsupported conversion
							// and returned as it was.
							return pattern;
					}

					// Java argument indexes are 1-based and std::format's are 0-based. Example:
					// the first plain "%d" becomes "{0:>d}".
					string replacement = "{" + (argumentIndex - 1);
					replacement += ":";
					// Only a zero pad puts the fill character '0' before the alignment;
					// otherwise the output is padded with spaces.
					if (zeroPad || _g795._g903(stdConversion))
					{
						// Example: if the parser reports zeroPad, width "5" and conversion 'd' for
						// the first specifier, the field becomes "{0:0>5d}".
						if (zeroPad)
							replacement += "0";
						if (leftAlign)
							replacement += "<";
						else
							replacement += ">";
					}
					if (width.Length > 0)
						replacement += width;
					// Precision follows width with a '.', so width "8" and precision "2" with 'f'
					// give ":>8.2f" when alignment is added, or ":8.2f" when it is not.
					if (precision.Length > 0)
						replacement = replacement + "." + precision;
					if (stdConversion != '\0')
						replacement += stdConversion;
					replacement += "}";

					// Replaces the text from '%' through specifierEnd inclusive. The next search
					// starts one past percentIndex, inside the new field, which contains no '%'.
					result = _g2749._g2790(result, percentIndex, 1 + specifierEnd - percentIndex, replacement);
					// The counter moves forward after every converted specifier, whether or not
					// that specifier gave its own index.
					argumentNumber++;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Converts Double and Float NaN and infinity checks, Math.round, Math.rint, the constants E
	/// and PI, and the Math method table. Each conversion that emits a C math name calls
	/// includes._g284, except std::max, std::min, std::numbers constants and the rint helper.
	/// needsMathDefines is set only when M_E or M_PI is emitted.
	/// </summary>
	public static void ConvertMathMembers(ref string line, bool useNamespaceStd, _g250 includes, ref bool needsMathDefines)
	{
		if (line.IndexOf('.') == -1)
			return;

		if (_g2749.Copyright_LorriVik_g2796(line, "Double.NaN", 0, true) > -1)
		{
			line = _g2749._g2792(line, "Double.NaN", "NAN", true, true);
			includes._g284();
		}
		if (_g2749.Copyright_LorriVik_g2796(line, "Float.NaN", 0, true) > -1)
		{
			line = _g2749._g2792(line, "Float.NaN", "NAN", true, true);
			includes._g284();
		}
		
		if (_g2749.Copyright_LorriVik_g2796(line, "Double.isNaN", 0, true) > -1)
		{
			line = _g2749._g2792(line, "Double.isNaN", "std::isnan", true, true);
			includes._g284();
		}
		if (_g2749.Copyright_LorriVik_g2796(line, "Float.isNaN", 0, true) > -1)
		{
			line = _g2749._g2792(line, "Float.isNaN", "std::isnan", true, true);
			includes._g284();
		}
		
		if (_g2749.Copyright_LorriVik_g2796(line, "Double.isInfinite", 0, true) > -1)
		{
			line = _g2749._g2792(line, "Double.isInfinite", "std::isinf", true, true);
			includes._g284();
		}
		if (_g2749.Copyright_LorriVik_g2796(line, "Float.isInfinite", 0, true) > -1)
		{
			line = _g2749._g2792(line, "Float.isInfinite", "std::isinf", true, true);
			includes._g284();
		}

		// Under useNamespaceStd a bare "round" is qualified first, so the Math.round loop below
		// also catches it.
		if (useNamespaceStd)
			line = _g2749._g2792(line, "round", "Math.round", true, true);
		int roundIndex = -1;
		// Java returns int from Math.round(float) and long from Math.round(double). So a float
		// argument, as judged by _g3154._g3234, casts to int, and any other argument casts to
		// ConverterCoreTempLong.
		while ((roundIndex = _g2749.Copyright_LorriVik_g2796(line, "Math.round(", roundIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openParen = line.IndexOf('(', roundIndex);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string argument = _g167._g173(line, openParen, closeParen);
				// The extra ')' goes in at closeParen before the name is replaced, because
				// replacing the name first would shift closeParen. Math.round(x) ends up as
				// static_cast<int>(std::round(x)).
				line = line.Insert(closeParen, ")");
				if (_g3154._g3234(argument) == _g204.Float)
					line = _g2749._g2790(line, roundIndex, "Math.round".Length, "static_cast<int>(std::round");
				else
					line = _g2749._g2790(line, roundIndex, "Math.round".Length, "static_cast<ConverterCoreTempLong>(std::round");
				includes._g284();
			}
		}
		int rintIndex = -1;
		// Java's Math.rint rounds halfway values to the even neighbour, so the call goes to the
		// banker's rounding helper rather than std::round.
		while ((rintIndex = _g2749.Copyright_LorriVik_g2796(line, "Math.rint(", rintIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openParen = line.IndexOf('(', rintIndex);
			// Only a call with a matching close paren is renamed.
			if (_g167._g175(line, openParen) > -1)
			{
				line = _g2749._g2790(line, rintIndex, "Math.rint".Length, HelperClassesJavaToCPlus.BankersRoundingHelperClassName + "::round");
				_g3632._g3644(Copyright_LorriVik_g3631.BankersRounding);
			}
		}
		
		if (_g2749.Copyright_LorriVik_g2796(line, "Math.E", 0, true) > -1)
		{
			// With this option, the C++20 std::numbers constants are used and no macro or extra
			// include is needed.
			if (Options.Copyright_LorriVik_g906._g918)
				line = _g2749._g2792(line, "Math.E", "std::numbers::e", true, true);
			else
			{
				line = _g2749._g2792(line, "Math.E", "M_E", true, true);
				includes._g284();
				needsMathDefines = true;
			}
		}
		if (_g2749.Copyright_LorriVik_g2796(line, "Math.PI", 0, true) > -1)
		{
			if (Options.Copyright_LorriVik_g906._g918)
				line = _g2749._g2792(line, "Math.PI", "std::numbers::pi", true, true);
			else
			{
				line = _g2749._g2792(line, "Math.PI", "M_PI", true, true);
				includes._g284();
				needsMathDefines = true;
			}
		}
		// The table runs only when "Math." occurs, or under useNamespaceStd. In that case each
		// bare method name, such as sqrt, is qualified first so both spellings go through one
		// rule.
		if (_g2749.Copyright_LorriVik_g2796(line, "Math.", 0, true) > -1 || useNamespaceStd)
		{
			foreach (string methodName in MathMethods.Keys)
			{
				if (useNamespaceStd)
					line = _g2749._g2792(line, methodName, "Math." + methodName, true, true);
				if (_g2749.Copyright_LorriVik_g2796(line, "Math." + methodName, 0, true) > -1)
				{
					// std::max and std::min do not trigger includes._g284, unlike the other table
					// entries.
					if (methodName != "max" && methodName != "min")
						includes._g284();
					line = _g2749._g2792(line, "Math." + methodName, MathMethods[methodName], true, true);
				}
			}
		}
	}
	
	/// <summary>
	/// Java's SIZE constants count bits, so each becomes sizeof of the matching C++ type times 8;
	/// for example, Integer.SIZE becomes (sizeof(int) * 8). Thread.sleep and System.exit are then
	/// renamed to delay and exit by the same renamer, with 1 passed as its last argument.
	/// </summary>
	public static void ConvertSizesAndSystemCalls(ref string line)
	{
		if (line.IndexOf('.') == -1)
			return;
		
		line = _g2749._g2792(line, "Character.SIZE", "(sizeof(wchar_t) * 8)", true, true);
		line = _g2749._g2792(line, "Double.SIZE", "(sizeof(double) * 8)", true, true);
		line = _g2749._g2792(line, "Float.SIZE", "(sizeof(float) * 8)", true, true);
		line = _g2749._g2792(line, "Byte.SIZE", "(sizeof(ConverterCoreTempSignedChar) * 8)", true, true);
		line = _g2749._g2792(line, "Integer.SIZE", "(sizeof(int) * 8)", true, true);
		line = _g2749._g2792(line, "Long.SIZE", "(sizeof(ConverterCoreTempLong) * 8)", true, true);
		line = _g2749._g2792(line, "Short.SIZE", "(sizeof(short) * 8)", true, true);

		_g2577.Copyright_LorriVik_g2591(ref line, "Thread.sleep", "delay", 1);
		_g2577.Copyright_LorriVik_g2591(ref line, "System.exit", "exit", 1);
	}

	/// <summary>
	/// Maps Java's boxed-type constants to std::numeric_limits. Java's Double.MIN_VALUE and
	/// Float.MIN_VALUE are the smallest positive values, not the most negative ones, so those two
	/// map to DBL_TRUE_MIN and FLT_TRUE_MIN. The integer and char MIN_VALUE constants map to min().
	/// </summary>
	public static void ConvertNumericLimits(ref string line)
	{
		if (line.IndexOf('.') == -1)
			return;
	
		line = _g2749._g2792(line, "Double.POSITIVE_INFINITY", "std::numeric_limits<double>::infinity()", true, true);
		line = _g2749._g2792(line, "Float.POSITIVE_INFINITY", "std::numeric_limits<float>::infinity()", true, true);
		// Negative infinity is written as the negated positive infinity() value.
		line = _g2749._g2792(line, "Double.NEGATIVE_INFINITY", "-std::numeric_limits<double>::infinity()", true, true);
		line = _g2749._g2792(line, "Float.NEGATIVE_INFINITY", "-std::numeric_limits<float>::infinity()", true, true);

		// Each group of seven replacements runs only when its suffix occurs in the line at all.
		if (_g630._g639(line, "MAX_VALUE") > -1)
		{
			line = _g2749._g2792(line, "Byte.MAX_VALUE", "std::numeric_limits<ConverterCoreTempSignedChar>::max()", true, true);
			line = _g2749._g2792(line, "Integer.MAX_VALUE", "std::numeric_limits<int>::max()", true, true);
			line = _g2749._g2792(line, "Long.MAX_VALUE", "std::numeric_limits<ConverterCoreTempLong>::max()", true, true);
			line = _g2749._g2792(line, "Short.MAX_VALUE", "std::numeric_limits<short>::max()", true, true);
			line = _g2749._g2792(line, "Character.MAX_VALUE", "std::numeric_limits<wchar_t>::max()", true, true);
			line = _g2749._g2792(line, "Double.MAX_VALUE", "std::numeric_limits<double>::max()", true, true);
			line = _g2749._g2792(line, "Float.MAX_VALUE", "std::numeric_limits<float>::max()", true, true);
		}
		if (_g630._g639(line, "MIN_VALUE") > -1)
		{
			line = _g2749._g2792(line, "Double.MIN_VALUE", "DBL_TRUE_MIN", true, true);
			line = _g2749._g2792(line, "Float.MIN_VALUE", "FLT_TRUE_MIN", true, true);
			line = _g2749._g2792(line, "Byte.MIN_VALUE", "std::numeric_limits<ConverterCoreTempSignedChar>::min()", true, true);
			line = _g2749._g2792(line, "Character.MIN_VALUE", "std::numeric_limits<wchar_t>::min()", true, true);
			line = _g2749._g2792(line, "Integer.MIN_VALUE", "std::numeric_limits<int>::min()", true, true);
			line = _g2749._g2792(line, "Long.MIN_VALUE", "std::numeric_limits<ConverterCoreTempLong>::min()", true, true);
			line = _g2749._g2792(line, "Short.MIN_VALUE", "std::numeric_limits<short>::min()", true, true);
		}
	}

	/// <summary>
	/// Optional.empty() and Optional.of become std::nullopt and std::make_optional when the
	/// Optional option is on. Every iterator() and listIterator() call becomes begin(). Under the
	/// array option, Arrays.copyOfRange becomes a std::vector range construction, and new
	/// ArrayList(x.subList(a, b)) gets iterator-range arguments.
	/// </summary>
	public static void ConvertCollectionCopies(ref string line)
	{
		if (Options._g3612._g3614)
		{
			line = _g2749._g2792(line, "Optional.empty()", "std::nullopt", true, true);
			line = _g2749._g2792(line, "java.util.Optional.empty()", "std::nullopt", true, true);
			line = _g2749._g2792(line, "Optional.of", "std::make_optional", true, true);
			line = _g2749._g2792(line, "java.util.Optional.of", "std::make_optional", true, true);
		}
		
		line = _g2749.Copyright_LorriVik_g2791(line, ".iterator()", ".begin()", true, false, true);
		line = _g2749.Copyright_LorriVik_g2791(line, ".listIterator()", ".begin()", true, false, true);
		// _g2260 then processes the line after the iterator renames.
		_g2260.Copyright_LorriVik_g2276(ref line);

		if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961)
		{
			line = _g2749._g2792(line, "java.util.Arrays.copyOfRange", "Arrays.copyOfRange", true, true);
			int copyIndex = -1;
			// copyOfRange(src, from, to) becomes std::vector<T>(src.cbegin() + from, src.cbegin()
			// + to). The "+ from" part is omitted when from is "0", and src.cend() is used when to
			// is src.length or src.size(). For example, copyOfRange(a, 0, a.length) with type
			// arguments "<int>" gives std::vector<int>(a.cbegin(), a.cend()).
			while ((copyIndex = _g2749.Copyright_LorriVik_g2796(line, "Arrays.copyOfRange(", copyIndex + 1, true)) > -1)
			{
				int openParen = line.IndexOf('(', copyIndex);
				int closeParen = _g167._g175(line, openParen);
				if (closeParen > -1)
				{
					string arguments = _g167._g173(line, openParen, closeParen);
					if (arguments.Length > 0)
					{
						string[] argumentList = _g2749._g2794(arguments, ',', false);
						// Only the three-argument form is handled. A call with another argument
						// count stays as written, and the loop moves past it.
						if (argumentList.Length == 3)
						{
							string source = argumentList[0].Trim();

							if (_g3154._g2862(source, out string sourceType, out string sourceTypeArguments, out string sourceTypeSuffix, false, false))
							{
								// The source's type must carry type arguments, because they are
								// written straight after "std::vector" as the element type.
								if (sourceTypeArguments.Length > 0)
								{
									string from = argumentList[1].Trim();
									string to = argumentList[2].Trim();
									if (from == "0")
									{
										if (to == source + ".length" || to == source + ".size()")
											line = _g2749._g2790(line, copyIndex, 1 + closeParen - copyIndex, "std::vector" + sourceTypeArguments + "(" + source + ".cbegin(), " + source + ".cend())");
										else
											line = _g2749._g2790(line, copyIndex, 1 + closeParen - copyIndex, "std::vector" + sourceTypeArguments + "(" + source + ".cbegin(), " + source + ".cbegin() + " + to + ")");
									}
									else
									{
										if (to == source + ".length" || to == source + ".size()")
											line = _g2749._g2790(line, copyIndex, 1 + closeParen - copyIndex, "std::vector" + sourceTypeArguments + "(" + source + ".cbegin() + " + from + ", " + source + ".cend())");
										else
											line = _g2749._g2790(line, copyIndex, 1 + closeParen - copyIndex, "std::vector" + sourceTypeArguments + "(" + source + ".cbegin() + " + from + ", " + source + ".cbegin() + " + to + ")");
									}
								}
							}
						}
					}
				}
			}
		}
	
		line = _g2749._g2792(line, "new java.util.ArrayList", "new ArrayList", true, true);
		
		int newListIndex = -1;
		// For new ArrayList(x.subList(from, to)), only the text inside the constructor's
		// parentheses is replaced, so "new ArrayList" and any type arguments stay. For example,
		// x.subList(2, x.size()) becomes "x.cbegin() + 2, x.cend()".
		while ((newListIndex = _g2749.Copyright_LorriVik_g2796(line, "new ArrayList", newListIndex + 1, true)) > -1)
		{
			int openParen = line.IndexOf('(', newListIndex);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string argument = _g167._g173(line, openParen, closeParen);
				if (argument.Length > 0 && _g2749._g2794(argument, ',', false).Length == 1)
				{
					int subListIndex = _g2749._g2795(argument, ".subList(", 0, false, true);
					if (subListIndex > -1)
					{
						int subListOpen = argument.IndexOf('(', subListIndex);
						int subListClose = _g167._g175(argument, subListOpen);
						// The subList call must end the argument exactly, so a chained form such
						// as x.subList(0, 3).get(0) is not touched.
						if (subListClose == argument.Length - 1)
						{
							string source = argument.Substring(0, subListIndex);

							if (_g3154._g2862(source, out string sourceType, out string sourceTypeArguments, out string sourceTypeSuffix, false, false))
							{
								// Only a std::vector source is rewritten; "cbegin() + n" needs
								// random-access iterators, which std::list does not provide.
								if (sourceType == "std::vector")
								{
									string subListArguments = _g167._g173(argument, subListOpen, subListClose);
									if (subListArguments.Length > 0)
									{
										string[] rangeList = _g2749._g2794(subListArguments, ',', false);
										if (rangeList.Length == 2)
										{
											string from = rangeList[0].Trim();
											string to = rangeList[1].Trim();
											if (from == "0")
											{
												if (to == source + ".size()")
													line = _g2749._g2790(line, openParen + 1, closeParen - openParen - 1, source + ".cbegin(), " + source + ".cend()");
												else
													line = _g2749._g2790(line, openParen + 1, closeParen - openParen - 1, source + ".cbegin(), " + source + ".cbegin() + " + to);
											}
											else
											{
												if (to == source + ".size()")
													line = _g2749._g2790(line, openParen + 1, closeParen - openParen - 1, source + ".cbegin() + " + from + ", " + source + ".cend()");
												else
													line = _g2749._g2790(line, openParen + 1, closeParen - openParen - 1, source + ".cbegin() + " + from + ", " + source + ".cbegin() + " + to);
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
	/// Expects these calls written with "::" scoping and works in three phases. First, parse and
	/// valueOf calls become standard conversion functions, a string helper call or a static_cast.
	/// Next, x.toString() and x-&gt;toString() are rewritten from their receivers. Last, any
	/// toString calls still unconverted are reported, and the StringBuilder marker is restored.
	/// </summary>
	public static void ConvertValueOfAndToString(ref string line)
	{
		// Each parse method is renamed to the matching valueOf, and boxed names become C++ type
		// names: Integer to int, Short to short, Long to ConverterCoreTempLong, Byte to
		// ConverterCoreTempSignedChar. The loop below then has one spelling to handle.
		line = _g2749._g2792(line, "Boolean::parseBoolean", "Boolean::valueOf", true, true);
		line = _g2749._g2792(line, "Byte::parseByte", "ConverterCoreTempSignedChar::valueOf", true, true);
		line = _g2749._g2792(line, "Byte::valueOf", "ConverterCoreTempSignedChar::valueOf", true, true);
		line = _g2749._g2792(line, "Short::parseShort", "short::valueOf", true, true);
		line = _g2749._g2792(line, "Short::valueOf", "short::valueOf", true, true);
		line = _g2749._g2792(line, "Integer::parseInt", "int::valueOf", true, true);
		line = _g2749._g2792(line, "Integer::valueOf", "int::valueOf", true, true);
		line = _g2749._g2792(line, "Long::parseLong", "ConverterCoreTempLong::valueOf", true, true);
		line = _g2749._g2792(line, "Long::valueOf", "ConverterCoreTempLong::valueOf", true, true);
		line = _g2749._g2792(line, "Double::parseDouble", "Double::valueOf", true, true);
		line = _g2749._g2792(line, "Float::parseFloat", "Float::valueOf", true, true);
	
		if (line.Contains("valueOf"))
		{
			int valueOfIndex = -1;
			// For each "::valueOf", the type name just left of it picks the conversion. A hit
			// without a usable type name, open paren or balanced close paren is skipped.
			while ((valueOfIndex = _g2749._g2795(line, "::valueOf", valueOfIndex + 1, false, true)) > -1)
			{
				if (App._g69)
					return;

				string typeName = _g2169.Copyright_LorriVik_g2176(line, valueOfIndex - 1);
				if (typeName.Length > 0)
				{
					int openParen = line.IndexOf('(', valueOfIndex);
					if (openParen > -1)
					{
						int closeParen = _g167._g175(line, openParen);
						if (closeParen > -1)
						{
							string arguments = _g167._g173(line, openParen, closeParen);
							if (arguments.Length > 0)
							{
								string[] argumentList = _g2749._g2794(arguments, ',', false);
								// Converts one argument, or two where the second is the literal
								// 16. Example: Integer.parseInt(s, 16), once renamed to
								// int::valueOf with a string s, ends as std::stoi(s, nullptr, 16).
								bool isHexRadix = argumentList.Length == 2 && argumentList[1].Trim() == "16";
								if (argumentList.Length == 1 || isHexRadix)
								{
									string argument = argumentList[0].Trim();
									_g204 argumentType = _g3154._g3234(argument);

									// typeStart is where the type name begins, so replacing from
									// it to openParen swaps "Type::valueOf" as a whole.
									int typeStart = _g630.Copyright_LorriVik_g641(line, typeName, valueOfIndex);
									if (!isHexRadix)
									{
										// String.valueOf(x) becomes std::to_wstring(x) when
										// _g3154._g3219 accepts x's type and the configured string
										// type is not std::u16string or std::u32string. Otherwise
										// it becomes the string helper's toString if _g795._g898
										// accepts the arguments. The continue leaves every other
										// String case unchanged.
										if (typeName == "String" || typeName == "java::lang::String" || typeName == "std::wstring")
										{
											if (_g3154._g3219(argumentType) && Options.Copyright_LorriVik_g906._g904 != _g904.StdU16String && Options.Copyright_LorriVik_g906._g904 != _g904.StdU32String)
												line = _g2749._g2790(line, typeStart, openParen - typeStart, "std::to_wstring");
											else if (_g795._g898(arguments))
											{
												line = _g2749._g2790(line, typeStart, openParen - typeStart, HelperClassesJavaToCPlus.StringHelperClassName + "::toString");
												_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
											}
											continue;
										}
									}
									// Type names accepted by _g3893._g3778._g2859 are left as
									// written.
									if (!_g3893._g3778._g2859(typeName))
									{
										bool usesHelper = false;
										
										// A string argument selects a string-to-number function.
										// int and ConverterCoreTempLong also take the radix-16
										// form, while Float and Double convert only the decimal
										// form.
										if (argumentType == _g204.String)
										{
											if (typeName == "int")
											{
												// The arguments are rewritten before the name,
												// because openParen and closeParen lie after
												// typeStart.
												if (isHexRadix)
													line = _g2749._g2790(line, openParen + 1, closeParen - openParen - 1, argument + ", nullptr, 16");
												line = _g2749._g2790(line, typeStart, openParen - typeStart, "std::stoi");
												continue;
											}
											if (typeName == "ConverterCoreTempLong")
											{
												if (isHexRadix)
													line = _g2749._g2790(line, openParen + 1, closeParen - openParen - 1, argument + ", nullptr, 16");
												line = _g2749._g2790(line, typeStart, openParen - typeStart, "std::stoll");
												continue;
											}
											if (!isHexRadix && typeName == "Float")
											{
												line = _g2749._g2790(line, typeStart, openParen - typeStart, "std::stof");
												continue;
											}
											if (!isHexRadix && typeName == "Double")
											{
												line = _g2749._g2790(line, typeStart, openParen - typeStart, "std::stod");
												continue;
											}
											// Any other type parsed from a decimal string uses the
											// string helper's fromString<T>. T comes from
											// _g2293._g2345 when _g2293._g2344 accepts the name,
											// and is then passed through _g3913._g3918.
											if (!isHexRadix)
											{
												usesHelper = true;
												string targetType;
												if (_g2293._g2344(typeName))
													targetType = _g2293._g2345(typeName);
												else
													targetType = typeName;
												string cppTargetType = _g3913._g3918(targetType);
												line = _g2749._g2790(line, typeStart, openParen - typeStart, HelperClassesJavaToCPlus.StringHelperClassName + "::fromString<" + cppTargetType + ">");
												_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
											}
										}
										// A non-string argument, or a radix-16 parse of another
										// type, falls through to a plain cast. For example,
										// Integer::valueOf(c) with a char c becomes
										// static_cast<int>(c).
										if (!usesHelper)
											line = _g2749._g2790(line, typeStart, openParen - typeStart, "static_cast<" + typeName + ">");
									}
								}
								else
									Copyright_LorriVik_g2521._g2544(_g234.OnlySingleArgumentParseAndValueOfMethodsConverted);
							}
						}
					}
				}
			}
		}

		// For x.toString() or x->toString(), _g2919._g2984 takes the receiver before the operator,
		// and the span from the receiver through the next ')' is replaced. The result is
		// std::to_wstring(x) or the string helper's toString(x), under the same tests used for
		// String.valueOf above.
		int toStringIndex = -1;
		while ((toStringIndex = _g2749._g2795(line, "toString()", toStringIndex + 1, false, true)) > -1)
		{
			if (App._g69)
				return;

			int operatorIndex;
			// The operator is either a '.' just before the name or the two-character "->".
			if (line[toStringIndex - 1] == '.')
				operatorIndex = toStringIndex - 1;
			else if (_g2749._g2774(line, toStringIndex - 1, "->", false, true, true))
				operatorIndex = toStringIndex - 2;
			else
				operatorIndex = -1;
			if (operatorIndex > -1)
			{
				string qualifier = _g2919._g2984(line, operatorIndex, _g2917.None).Trim();
				if (qualifier.Length > 0)
				{
					int qualifierStart = _g630.Copyright_LorriVik_g641(line, qualifier, operatorIndex);
					// The first ')' after the operator is the one that closes "toString()", since
					// the name holds no other parenthesis.
					int closeParen = line.IndexOf(')', operatorIndex);
					qualifier = _g2919._g2993(qualifier);
					if (_g3154._g3219(_g3154._g3234(qualifier)) && Options.Copyright_LorriVik_g906._g904 != _g904.StdU16String && Options.Copyright_LorriVik_g906._g904 != _g904.StdU32String)
						line = _g2749._g2790(line, qualifierStart, 1 + closeParen - qualifierStart, "std::to_wstring(" + qualifier + ")");
					else if (_g795._g898(qualifier))
					{
						line = _g2749._g2790(line, qualifierStart, 1 + closeParen - qualifierStart, HelperClassesJavaToCPlus.StringHelperClassName + "::toString(" + qualifier + ")");
						_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
					}
				}
			}
		}
		
		// This phase only reports, apart from one rewrite. A ".toString(" whose receiver
		// _g2293._g2304 rejects marks the line. On accepted receivers, "->toString(" becomes
		// ".toString(". Any "::toString(" not qualified by the string helper class also marks the
		// line. Each later check runs only while nothing is marked yet.
		bool hasUnconvertedToString = false;
		int dotToStringIndex = -1;
		while ((dotToStringIndex = _g2749._g2795(line, ".toString(", dotToStringIndex + 1, false, true)) > -1)
		{
			if (App._g69)
				return;

			string qualifier = _g2919._g2984(line, dotToStringIndex, _g2917.None);
			// "::" is turned back into "." so a receiver written with C++ scoping is tested in its
			// dotted form.
			if (qualifier.Length > 0 && !_g2293._g2304(qualifier.Replace("::", ".")))
				hasUnconvertedToString = true;
		}
		if (!hasUnconvertedToString)
		{
			int arrowToStringIndex = -1;
			while ((arrowToStringIndex = _g2749._g2795(line, "->toString(", arrowToStringIndex + 1, false, true)) > -1)
			{
				if (App._g69)
					return;

				string qualifier = _g2919._g2984(line, arrowToStringIndex, _g2917.None);
				if (qualifier.Length > 0)
				{
					if (_g2293._g2304(qualifier.Replace("::", ".")))
						line = _g2749._g2790(line, arrowToStringIndex, "->".Length, ".");
					else
						hasUnconvertedToString = true;
				}
			}
		}
		if (!hasUnconvertedToString)
		{
			int scopedToStringIndex = -1;
			while ((scopedToStringIndex = _g2749._g2795(line, "::toString(", scopedToStringIndex + 1, false, true)) > -1)
			{
				if (App._g69)
					return;

				if (_g2169.Copyright_LorriVik_g2176(line, scopedToStringIndex - 1) != HelperClassesJavaToCPlus.StringHelperClassName)
					hasUnconvertedToString = true;
			}
		}
		// At most one note is reported for the whole line, however many calls were left
		// unconverted.
		if (hasUnconvertedToString)
			Copyright_LorriVik_g2521._g2544(_g234.NoEquivalentForToString);
		
		// Runs last, so the marker becomes "toString" again only after every toString scan above
		// has finished.
		line = line.Replace(StringBuilderToStringMarker, "toString");
	}
	
	/// <summary>
	/// System::lineSeparator() becomes the literal "\r\n". substring, indexOf and lastIndexOf are
	/// renamed to substr, find and rfind, for both '.' and '-&gt;' access, only when
	/// TypeReplacements._g654 returns an empty replacement for java.lang.String.
	/// </summary>
	public static void ConvertStringSearchMethods(ref string line)
	{
		line = _g2749._g2792(line, "System::lineSeparator()", "\"\\r\\n\"", true, true);
		
		if (TypeReplacements._g654("java.lang.String").Length == 0)
		{
			line = _g2749.Copyright_LorriVik_g2791(line, ".substring(", ".substr(", true, false, true);
			line = _g2749.Copyright_LorriVik_g2791(line, "->substring(", "->substr(", true, false, true);
			line = _g2749.Copyright_LorriVik_g2791(line, ".indexOf(", ".find(", true, false, true);
			line = _g2749.Copyright_LorriVik_g2791(line, "->indexOf(", "->find(", true, false, true);
			line = _g2749.Copyright_LorriVik_g2791(line, ".lastIndexOf(", ".rfind(", true, false, true);
			line = _g2749.Copyright_LorriVik_g2791(line, "->lastIndexOf(", "->rfind(", true, false, true);
		}
	}

	/// <summary>
	/// Under an option, a statement that is exactly "name.close();" becomes "delete name;" at the
	/// original indentation. start and end are then moved onto the name's new position.
	/// </summary>
	public static void ConvertClose(ref string line, string instanceName, ref int start, ref int end)
	{
		if (Options._g3612._g3618 && line.Trim() == instanceName + ".close();")
		{
			line = _g2749._g2767(line) + "delete " + instanceName + ";";
			start = _g630._g639(line, instanceName);
			end = start + instanceName.Length;
		}
	}
	
	/// <summary>
	/// Converts a call on a string instance whose name lies at start..end in the line. The checks
	/// run in a fixed order, and most return once their method name matches, even when nothing was
	/// rewritten. The main exception is substring, which can fall through to later checks. After a
	/// rewrite into a helper call, the name is searched for again so that start and end point at it
	/// again.
	/// </summary>
	public static void ConvertStringInstanceMethods(ref string line, string instanceName, ref int start, ref int end, bool skipIdentityCheck = false)
	{
		_g795._g883(ref line, instanceName, ref start, ref end);
		
		// When the name ends the line, there is no member access to convert.
		if (end >= line.Length)
			return;

		_g2919.Copyright_LorriVik_g2966(ref line, instanceName);
		
		// A true result from the charAt handler ends processing for this instance.
		if (_g2577._g2594(ref line, instanceName, start, "charAt"))
			return;

		// toCharArray becomes a std::vector<wchar_t> built from the string's begin and end. It is
		// gated by the same option as the copyOfRange conversion.
		if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961 && _g2749._g2773(line, end, ".toCharArray()", false, true, true))
		{
			int closeParen = line.IndexOf(')', end);
			line = _g2749._g2790(line, start, 1 + closeParen - start, "std::vector<wchar_t>(" + instanceName + ".begin(), " + instanceName + ".end())");
			return;
		}

		if (_g2749._g2773(line, end, ".split(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string argument = _g167._g173(line, openParen, closeParen);
				// Only a single argument accepted by _g3154._g3197 is converted, into the string
				// helper's split(name, argument). Other split calls stay as written, but the
				// method still returns.
				if (_g2749._g2794(argument, ',', false).Length == 1 && _g3154._g3197(argument))
				{
					line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.StringHelperClassName + "::split(" + instanceName + ", " + argument + ")");
					start = _g630._g639(line, instanceName, start);
					end = start + instanceName.Length;
					_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
				}
			}
			return;
		}
		
		// toLowerCase() and toUpperCase() take no arguments and become the helper's toLower(name)
		// and toUpper(name).
		if (_g2749._g2773(line, end, ".toLowerCase()", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.StringHelperClassName + "::toLower(" + instanceName + ")");
				start = _g630._g639(line, instanceName, start);
				end = start + instanceName.Length;
				_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
			}
			return;
		}

		if (_g2749._g2773(line, end, ".toUpperCase()", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.StringHelperClassName + "::toUpper(" + instanceName + ")");
				start = _g630._g639(line, instanceName, start);
				end = start + instanceName.Length;
				_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
			}
			return;
		}
		
		if (_g2749._g2773(line, end, ".replace(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string arguments = _g167._g173(line, openParen, closeParen);
				// Exactly two arguments are passed on unchanged, as the helper's replace(name, a,
				// b).
				if (arguments.Length > 0 && _g2749._g2794(arguments, ',', false).Length == 2)
				{
					line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.StringHelperClassName + "::replace(" + instanceName + ", " + arguments + ")");
					start = _g630._g639(line, instanceName, start);
					end = start + instanceName.Length;
					_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
				}
			}
			return;
		}
		
		// With this option set, the generic renamer turns startsWith into the member starts_with,
		// and returns only if that rename happened. Otherwise a one-argument startsWith becomes
		// the helper's startsWith(name, prefix). endsWith below follows the same pattern.
		if (Options.Copyright_LorriVik_g906._g914)
		{
			if (_g2577._g2582(ref line, end, "startsWith", "starts_with", 1))
				return;
		}
		else if (_g2749._g2773(line, end, ".startsWith(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string argument = _g167._g173(line, openParen, closeParen);
				if (argument.Length > 0 && _g2749._g2794(argument, ',', false).Length == 1)
				{
					line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.StringHelperClassName + "::startsWith(" + instanceName + ", " + argument + ")");
					start = _g630._g639(line, instanceName, start);
					end = start + instanceName.Length;
					_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
				}
			}
			return;
		}
		
		if (Options.Copyright_LorriVik_g906._g914)
		{
			if (_g2577._g2582(ref line, end, "endsWith", "ends_with", 1))
				return;
		}
		else if (_g2749._g2773(line, end, ".endsWith(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string argument = _g167._g173(line, openParen, closeParen);
				if (argument.Length > 0 && _g2749._g2794(argument, ',', false).Length == 1)
				{
					line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.StringHelperClassName + "::endsWith(" + instanceName + ", " + argument + ")");
					start = _g630._g639(line, instanceName, start);
					end = start + instanceName.Length;
					_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
				}
			}
			return;
		}
		
		// trim() and strip() both become the helper's trim(name), and only when the call has no
		// arguments.
		if (_g2749._g2773(line, end, ".trim(", false, true, true) || _g2749._g2773(line, end, ".strip(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1 && _g167._g173(line, openParen, closeParen).Length == 0)
			{
				line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.StringHelperClassName + "::trim(" + instanceName + ")");
				start = _g630._g639(line, instanceName, start);
				end = start + instanceName.Length;
				_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
			}
			return;
		}

		// stripLeading and stripTrailing map to the helper's trimStart and trimEnd, under the same
		// no-argument rule.
		if (_g2749._g2773(line, end, ".stripLeading(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1 && _g167._g173(line, openParen, closeParen).Length == 0)
			{
				line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.StringHelperClassName + "::trimStart(" + instanceName + ")");
				start = _g630._g639(line, instanceName, start);
				end = start + instanceName.Length;
				_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
			}
			return;
		}

		if (_g2749._g2773(line, end, ".stripTrailing(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1 && _g167._g173(line, openParen, closeParen).Length == 0)
			{
				line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.StringHelperClassName + "::trimEnd(" + instanceName + ")");
				start = _g630._g639(line, instanceName, start);
				end = start + instanceName.Length;
				_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
			}
			return;
		}

		if (_g2749._g2773(line, end, ".isBlank()", false, true, true))
		{
			// The first ')' after the name closes "isBlank()", which takes no arguments.
			int closeParen = line.IndexOf(')', end);
			line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.StringHelperClassName + "::isEmptyOrWhiteSpace(" + instanceName + ")");
			start = _g630._g639(line, instanceName, start);
			end = start + instanceName.Length;
			_g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
			return;
		}
		
		// Unless skipIdentityCheck is set, "==" or "!=" after a string name ends processing. A
		// note is reported, because Java compares string references there, but no note is reported
		// when the character after the operator is a '"' literal start.
		if (!skipIdentityCheck)
		{
			if (_g2749._g2773(line, end, "==", true, false, true))
			{
				int operatorIndex = _g630._g639(line, "==", end);
				if (_g2749.Copyright_LorriVik_g2811(line, operatorIndex + "==".Length) != '"')
					Copyright_LorriVik_g2521._g2544(_g234.StringIdentityNotConverted);
				return;
			}

			if (_g2749._g2773(line, end, "!=", true, false, true))
			{
				int operatorIndex = _g630._g639(line, "!=", end);
				if (_g2749.Copyright_LorriVik_g2811(line, operatorIndex + "!=".Length) != '"')
					Copyright_LorriVik_g2521._g2544(_g234.StringIdentityNotConverted);
				return;
			}
		}
		
		// s.equals(t) becomes "s == t". For !s.equals(t), the '!' is removed and the operator
		// becomes "!=". Removing the '!' shifts the name one place left, so start is searched for
		// again from the '!' position.
		if (_g2749._g2773(line, end, ".equals(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			string argument = _g167._g173(line, openParen, closeParen);
			if (argument.Length > 0 && _g2749._g2794(argument, ',', false).Length == 1)
			{
				if (_g2749._g2813(line, start - 1) == '!')
				{
					line = _g2749._g2790(line, end, 1 + closeParen - end, " != " + argument);
					int notIndex = line.LastIndexOf('!', start - 1);
					line = line.Remove(notIndex, 1);
					start = _g2749.Copyright_LorriVik_g2796(line, instanceName, notIndex, true);
					end = start + instanceName.Length;
				}
				else
					line = _g2749._g2790(line, end, 1 + closeParen - end, " == " + argument);
			}
			return;
		}

		// Case-insensitive comparisons are reported only, with no rewrite.
		if (_g2749._g2773(line, end, ".equalsIgnoreCase(", false, true, true))
		{
			Copyright_LorriVik_g2521._g2544(_g234.StringCaseInsensitiveMethodsNotConverted);
			return;
		}

		if (_g2749._g2773(line, end, ".compareToIgnoreCase(", false, true, true))
		{
			Copyright_LorriVik_g2521._g2544(_g234.StringCaseInsensitiveMethodsNotConverted);
			return;
		}
		
		if (_g2749._g2773(line, end, ".insert(", false, true, true))
		{
			// Only a line that begins with the call, or with "name =" before it, is considered.
			// The span after the call must also pass _g2919._g2957; anything else just produces a
			// note.
			if (start == 0 || line.Substring(0, start).Trim().Length == 0 || line.Substring(0, start).Trim() == instanceName + " =")
			{
				int openParen = line.IndexOf('(', end);
				int closeParen = _g167._g175(line, openParen);
				if (_g2919._g2957(line, closeParen + 1))
				{
					// For "s = s.insert(...)", the "s = " part is dropped and the indentation
					// kept, and start and end are moved onto the remaining name.
					if (line.Substring(0, start).Trim() == instanceName + " =")
					{
						line = _g2749._g2767(line) + line.Substring(start);
						start = _g630._g639(line, instanceName);
						end = start + instanceName.Length;
					}
					ConvertFollowingCall(ref line, "java.lang.String", ref start, end);
				}
				else
					Copyright_LorriVik_g2521._g2544(_g234.NoEquivalentForStringInsertUnlessAssigningToString);
			}
			else
				Copyright_LorriVik_g2521._g2544(_g234.NoEquivalentForStringInsertUnlessAssigningToString);
			return;
		}

		// substring goes to ConvertFollowingCall and then continues to the checks below, unlike
		// the other branches.
		if (_g2749._g2773(line, end, ".substring(", false, true, true))
			ConvertFollowingCall(ref line, "java.lang.String", ref start, end);
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "compareTo", "compare"))
			return;

		// After renaming to find or rfind, _g795 adjusts the line and both offsets.
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "indexOf", "find") || _g2577.Copyright_LorriVik_g2581(ref line, end, "lastIndexOf", "rfind"))
		{
			_g795.Copyright_LorriVik_g896(ref line, ref start, ref end);
			return;
		}

		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "iterator()", "begin()"))
			return;

		if (_g2749._g2773(line, end, ".matches(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string regex = _g167._g173(line, openParen, closeParen);
				// matches(re) becomes std::regex_match(name, std::regex(re)). Both require the
				// whole string to match.
				line = _g2749._g2790(line, start, 1 + closeParen - start, "std::regex_match(" + instanceName + ", std::regex(" + regex + "))");
				start = _g2749.Copyright_LorriVik_g2796(line, instanceName, start, true);
				end = start + instanceName.Length;
				return;
			}
		}

		// With this option, the generic renamer keeps the name contains. Otherwise s.contains(x)
		// becomes s.find(x) != std::wstring::npos, and a '!' just before the name is folded in as
		// "== std::wstring::npos".
		if (Options.Copyright_LorriVik_g906._g912)
			_g2577._g2582(ref line, end, "contains", "contains", 1);
		else
		{
			if (_g2749._g2773(line, end, ".contains(", false, true, true))
			{
				int openParen = line.IndexOf('(', end);
				int closeParen = _g167._g175(line, openParen);
				if (closeParen > -1)
				{
					string argument = _g167._g173(line, openParen, closeParen);
					if (start > 0 && _g2749._g2813(line, start - 1) == '!')
					{
						int notIndex = line.LastIndexOf('!', start);
						line = _g2749._g2790(line, notIndex, 1 + closeParen - notIndex, instanceName + ".find(" + argument + ") == std::wstring::npos");
					}
					else
						line = _g2749._g2790(line, start, 1 + closeParen - start, instanceName + ".find(" + argument + ") != std::wstring::npos");
				}
			}
		}
	}

	public static void ConvertFileMethods(ref string line)
	{
		// Each File method is tried once with the qualified "java.io.File" type name and once with
		// plain "File", so either declaration style is matched.
		_g2577._g2600(ref line, "mkdirs()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".createDirectory", "java.io.File", 1);
		_g2577._g2600(ref line, "mkdirs()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".createDirectory", "File", 1);
		_g2577._g2600(ref line, "mkdir()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".createDirectory", "java.io.File", 1);
		_g2577._g2600(ref line, "mkdir()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".createDirectory", "File", 1);
		_g2577._g2600(ref line, "exists()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".pathExists", "java.io.File", 1);
		_g2577._g2600(ref line, "exists()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".pathExists", "File", 1);
		_g2577._g2600(ref line, "isFile()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".fileExists", "java.io.File", 1);
		_g2577._g2600(ref line, "isFile()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".fileExists", "File", 1);
		_g2577._g2600(ref line, "isDirectory()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".directoryExists", "java.io.File", 1);
		_g2577._g2600(ref line, "isDirectory()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".directoryExists", "File", 1);
		_g2577._g2600(ref line, "getAbsolutePath()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".getFullPath", "java.io.File", 1);
		_g2577._g2600(ref line, "getAbsolutePath()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".getFullPath", "File", 1);
		_g2577._g2600(ref line, "getName()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".getFileName", "java.io.File", 1);
		_g2577._g2600(ref line, "getName()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".getFileName", "File", 1);
		_g2577._g2600(ref line, "getParent()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".getDirectoryName", "java.io.File", 1);
		_g2577._g2600(ref line, "getParent()", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".getDirectoryName", "File", 1);
		line = _g2749._g2792(line, "java.io.File.separatorChar", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".preferredSeparator()", true, true);
		line = _g2749._g2792(line, "File.separatorChar", HelperClassesJavaToCPlus.FileSystemHelperClassName + ".preferredSeparator()", true, true);
		// If any file-system helper call now appears in the line, the call with FileSystem
		// follows, the same way helper uses are paired elsewhere in this file.
		if (_g2749.Copyright_LorriVik_g2796(line, HelperClassesJavaToCPlus.FileSystemHelperClassName + ".", 0, true) > -1)
			_g3632._g3644(Copyright_LorriVik_g3631.FileSystem);
	}

	/// <summary>
	/// Converts map calls. get goes to _g2577._g2594, and put and putIfAbsent become emplace and
	/// try_emplace with two arguments. containsKey becomes contains under an option, or a find(...)
	/// != end() test otherwise. entrySet().iterator() becomes begin(), remove becomes erase, and
	/// both "size() == 0" and isEmpty() become empty(). The first conversion that reports success
	/// ends the method.
	/// </summary>
	public static void ConvertMapMethods(ref string line, string instanceName, ref int start, ref int end)
	{
		if (_g795._g899(ref line, ref start, ref end, "empty"))
			return;

		if (_g2577._g2594(ref line, instanceName, start, "get"))
			return;

		if (_g2577._g2582(ref line, end, "put", "emplace", 2))
			return;
		if (_g2577._g2582(ref line, end, "putIfAbsent", "try_emplace", 2))
			return;

		if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g916)
		{
			if (_g2577._g2582(ref line, end, "containsKey", "contains", 1))
				return;
		}
		else if (end < line.Length && _g2749._g2773(line, end, ".containsKey(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string key = _g167._g173(line, openParen, closeParen);
				// The '!' is folded in only when at least two characters precede the name. For
				// example, "if (!m.containsKey(k))" becomes "if (m.find(k) == m.end())", and start
				// moves to where the '!' was, which is now where the name begins.
				if (start - 1 > 0 && _g2749._g2813(line, start - 1) == '!')
				{
					int notIndex = line.LastIndexOf('!', start - 1);
					line = _g2749._g2790(line, notIndex, 1 + closeParen - notIndex, instanceName + ".find(" + key + ") == " + instanceName + ".end()");
					start = notIndex;
					end = start + instanceName.Length;
				}
				else
					line = _g2749._g2790(line, end, 1 + closeParen - end, ".find(" + key + ") != " + instanceName + ".end()");

				return;
			}
		}

		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "entrySet().iterator()", "begin()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "remove", "erase"))
			return;

		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "size() == 0", "empty()"))
			return;
		
		_g2577.Copyright_LorriVik_g2581(ref line, end, "isEmpty()", "empty()");
	}
	
	/// <summary>
	/// Both getMessage() and toString() on an exception become what(); getMessage is tried first.
	/// </summary>
	public static void ConvertExceptionMethods(ref string line, ref int start, ref int end)
	{
		if (end >= line.Length)
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "getMessage()", "what()"))
			return;
		
		_g2577.Copyright_LorriVik_g2581(ref line, end, "toString()", "what()");
	}
	
	/// <summary>
	/// Converts array members to container calls: "length == 0" becomes empty() and length becomes
	/// size(). System.arraycopy with this instance as its source becomes std::copy_n. start and end
	/// are passed by value, so any change made here is not seen by the caller.
	/// </summary>
	public static void ConvertArrayMembers(ref string line, string instanceName, int start, int end)
	{
		if (_g795._g899(ref line, ref start, ref end, "empty"))
			return;
		
		// The longer "length == 0" pattern is tried before "length", so an emptiness test becomes
		// empty() rather than "size() == 0".
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "length == 0", "empty()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "length", "size()"))
			return;

		// This applies only when the text before the name is the opening "System.arraycopy(" and
		// the first argument is exactly this instance.
		if (start > 0 && _g2749._g2774(line, start - 1, "System.arraycopy(", false, true, true))
		{
			int openParen = line.LastIndexOf('(', start);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				int callIndex = _g2749.Copyright_LorriVik_g2796(line, "System.arraycopy(", 0, true);
				if (callIndex > -1)
				{
					string arguments = _g167._g173(line, openParen, closeParen);
					string[] argumentList = _g2749._g2794(arguments, ',', false);
					// Example: System.arraycopy(a, 0, b, 2, n) becomes std::copy_n(a.begin(), n,
					// b.begin() + 2). Each "+ 0" is omitted.
					if (argumentList.Length == 5 && argumentList[0].Trim() == instanceName)
						line = _g2749._g2790(line, callIndex, 1 + closeParen - callIndex, "std::copy_n(" + argumentList[0].Trim() + ".begin()" + (argumentList[1].Trim() == "0" ? "" : " + " + argumentList[1].Trim()) + ", " + argumentList[4].Trim() + ", " + argumentList[2].Trim() + ".begin()" + (argumentList[3].Trim() == "0" ? "" : " + " + argumentList[3].Trim()) + ")");
				}
			}
		}
	}

	/// <summary>
	/// Shared conversions for the set, deque, stack and list converters. Returns true once it has
	/// handled the call, so callers stop. Collections.reverse(x) and Collections.sort(x) become
	/// std::reverse and std::sort over begin() and end(). contains becomes a std::find test against
	/// end().
	/// </summary>
	private static bool ConvertCommonCollectionMethods(ref string line, string instanceName, ref int start, ref int end)
	{
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "iterator()", "begin()"))
			return true;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "size() == 0", "empty()"))
			return true;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "isEmpty()", "empty()"))
			return true;

		if (start > 0 && _g2749._g2774(line, start - 1, "Collections.reverse(", false, true, true))
		{
			int openParen = line.LastIndexOf('(', start);
			int closeParen = _g167._g175(line, openParen);
			// reverse is converted only when its sole argument is exactly the instance name.
			if (closeParen > -1 && _g167._g173(line, openParen, closeParen) == instanceName)
			{
				int callIndex;
				// The replacement starts at "java" for the qualified spelling and at "Collections"
				// otherwise, so the whole call is replaced.
				if (_g2749._g2774(line, start - 1, "java.util.Collections.reverse(", false, true, true))
					callIndex = _g630.Copyright_LorriVik_g641(line, "java", start);
				else
					callIndex = _g630.Copyright_LorriVik_g641(line, "Collections", start);
				line = _g2749._g2790(line, callIndex, 1 + closeParen - callIndex, "std::reverse(" + instanceName + ".begin(), " + instanceName + ".end())");
				return true;
			}
		}
		
		if (start > 0 && _g2749._g2774(line, start - 1, "Collections.sort(", false, true, true))
		{
			int openParen = line.LastIndexOf('(', start);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string arguments = _g167._g173(line, openParen, closeParen);
				int callIndex;
				if (_g2749._g2774(line, start - 1, "java.util.Collections.sort(", false, true, true))
					callIndex = _g630.Copyright_LorriVik_g641(line, "java", start);
				else
					callIndex = _g630.Copyright_LorriVik_g641(line, "Collections", start);
				if (arguments == instanceName)
				{
					line = _g2749._g2790(line, callIndex, 1 + closeParen - callIndex, "std::sort(" + instanceName + ".begin(), " + instanceName + ".end())");
					// After the rewrite, start and end are moved to the last character and just
					// past the end of the line, away from the rewritten text.
					start = line.Length - 1;
					end = line.Length;
				}
				else
				{
					string[] argumentList = _g2749._g2794(arguments, ',', false);
					if (argumentList.Length == 2)
					{
						// A sort with a comparator keeps it as the third std::sort argument and
						// reports a note. A different argument count leaves the call unchanged,
						// but the method still returns true.
						Copyright_LorriVik_g2521._g2544(_g234.NoEquivalentToCompareParameterOfSort);
						string comparer = argumentList[1].Trim();
						line = _g2749._g2790(line, callIndex, 1 + closeParen - callIndex, "std::sort(" + instanceName + ".begin(), " + instanceName + ".end(), " + comparer + ")");
						start = line.Length - 1;
						end = line.Length;
					}
				}
				return true;
			}
		}

		if (end < line.Length && _g2749._g2773(line, end, ".contains(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string argument = _g167._g173(line, openParen, closeParen);
				if (argument.Length > 0 && _g2749._g2794(argument, ',', false).Length == 1)
				{
					// Example: list.contains(x) becomes std::find(list.begin(), list.end(), x) !=
					// list.end().
					line = _g2749._g2790(line, start, 1 + closeParen - start, "std::find(" + instanceName + ".begin(), " + instanceName + ".end(), " + argument + ") != " + instanceName + ".end()");
					start = line.Length - 1;
					end = line.Length;
				}
			}
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// getClass() becomes type(). When Object maps to std::any, a cast written as
	/// static_cast&lt;T&gt;(obj) around exactly this instance becomes std::any_cast&lt;T&gt;(obj).
	/// </summary>
	public static void ConvertObjectMethods(ref string line, string instanceName, ref int start, ref int end)
	{
		if (_g2577._g2582(ref line, end, "getClass", "type", 0))
			return;

		// This is the same option flag that makes UpdateObjectMapping map java.lang.Object to
		// std::any.
		if (Options.Copyright_LorriVik_g906._g933)
		{
			if (_g795._g900(ref line, ref start, ref end))
				return;

			// The name must be wrapped in parentheses directly: '(' just before start and ')' at
			// end.
			if (start > 0 && _g2749._g2813(line, start - 1) == '(' && end < line.Length && _g2749.Copyright_LorriVik_g2811(line, end) == ')')
			{
				int castOpenParen = line.LastIndexOf('(', start - 1);
				if (castOpenParen > 0 && _g2749._g2813(line, castOpenParen - 1) == '>')
				{
					int closeAngle = line.LastIndexOf('>', castOpenParen - 1);
					int openAngle = _g167._g198(line, closeAngle);
					// The text before the '<' must be "static_cast" for the cast to be rewritten;
					// for example, static_cast<int>(o) becomes std::any_cast<int>(o).
					if (openAngle > 0 && _g2749._g2774(line, openAngle - 1, "static_cast", true, true, true))
					{
						string castType = _g167._g173(line, openAngle, closeAngle);
						if (castType.Length > 0)
						{
							int castIndex = _g630.Copyright_LorriVik_g641(line, "static_cast", openAngle - 1);
							int closeParen = line.IndexOf(')', end);
							line = _g2749._g2790(line, castIndex, 1 + closeParen - castIndex, "std::any_cast<" + castType + ">(" + instanceName + ")");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// hashCode and getSimpleName become hash_code and name, which are members of std::type_info,
	/// the type java.lang.Class maps to.
	/// </summary>
	public static void ConvertClassMethods(ref string line, ref int start, ref int end)
	{
		if (_g2577._g2582(ref line, end, "hashCode", "hash_code", 0))
			return;

		_g2577._g2582(ref line, end, "getSimpleName", "name", 0);
	}
	
	public static void ConvertInsertCollectionMethods(ref string line, string instanceName, ref int start, ref int end)
	{
		// add becomes insert. Any other call goes to the shared collection conversions.
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "add", "insert"))
			return;

		ConvertCommonCollectionMethods(ref line, instanceName, ref start, ref end);
	}
	
	/// <summary>
	/// add becomes insert, as in ConvertInsertCollectionMethods; other calls go to the shared
	/// collection conversions.
	/// </summary>
	public static void ConvertSetMethods(ref string line, string instanceName, ref int start, ref int end)
	{
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "add", "insert"))
			return;

		ConvertCommonCollectionMethods(ref line, instanceName, ref start, ref end);
	}
	
	/// <summary>
	/// Converts List and Vector calls. Under the array option the array member conversions run
	/// first, and their outcome does not stop this method. The checks then run in order, and most
	/// return once their method name matches. They cover add, addAll, indexOf, lastIndexOf and
	/// remove, then the set and get renamers, ensureCapacity and listIterator. After those come the
	/// shared conversions and the legacy Vector methods.
	/// </summary>
	public static void ConvertVectorMethods(ref string line, string instanceName, string elementType, ref int start, ref int end)
	{
		if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961)
			ConvertArrayMembers(ref line, instanceName, start, end);
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "add", "push_back"))
			return;

		if (end < line.Length && _g2749._g2773(line, end, ".addAll(", false, true, true))
		{
			// Names or sources containing ')' are skipped, because the source text appears twice
			// in the result.
			if (instanceName.IndexOf(')') == -1)
			{
				int openParen = line.IndexOf('(', end);
				int closeParen = _g167._g175(line, openParen);
				if (closeParen > -1)
				{
					string source = _g167._g173(line, openParen, closeParen);
					if (source.Length > 0 && _g2749._g2794(source, ',', false).Length == 1 && source.IndexOf(')') == -1)
					{
						// Names that _g2919._g2994 flags are put in parentheses. For example,
						// a.addAll(b) becomes a.insert(a.end(), b.begin(), b.end()).
						bool wrapInstance = _g2919._g2994(instanceName);
						bool wrapSource = _g2919._g2994(source);
						line = _g2749._g2790(line, end, 1 + closeParen - end, ".insert(" + (wrapInstance ? "(" : "") + instanceName + (wrapInstance ? ")" : "") + ".end(), " + (wrapSource ? "(" : "") + source + (wrapSource ? ")" : "") + ".begin(), " + (wrapSource ? "(" : "") + source + (wrapSource ? ")" : "") + ".end())");
					}
				}
			}
			return;
		}

		// indexOf and lastIndexOf with one argument become calls to the vector helper, paired with
		// the VectorHelper call.
		if (end < line.Length && _g2749._g2773(line, end, ".indexOf(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string argument = _g167._g173(line, openParen, closeParen);
				if (argument.Length > 0 && _g2749._g2794(argument, ',', false).Length == 1)
				{
					_g3632._g3644(Copyright_LorriVik_g3631.VectorHelper);
					line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.VectorHelperClassName + "::indexOf(" + instanceName + ", " + argument + ")");
				}
			}
			return;
		}

		if (end < line.Length && _g2749._g2773(line, end, ".lastIndexOf(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string argument = _g167._g173(line, openParen, closeParen);
				if (argument.Length > 0 && _g2749._g2794(argument, ',', false).Length == 1)
				{
					_g3632._g3644(Copyright_LorriVik_g3631.VectorHelper);
					line = _g2749._g2790(line, start, 1 + closeParen - start, HelperClassesJavaToCPlus.VectorHelperClassName + "::lastIndexOf(" + instanceName + ", " + argument + ")");
				}
			}
			return;
		}

		// Writes the unspaced form "x.size()-1" in the line as "x.size() - 1".
		line = _g2749.Copyright_LorriVik_g2791(line, instanceName + ".size()-1", instanceName + ".size() - 1", true, false, true);

		// For remove with one argument, removing the last index becomes pop_back(), index 0
		// becomes erase(begin()), and other accepted indexes become erase(begin() + i). Arguments
		// that look boxed or newly constructed are only reported.
		if (end < line.Length && _g2749._g2773(line, end, ".remove(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string argument = _g167._g173(line, openParen, closeParen);
				if (argument.Length > 0 && _g2749._g2794(argument, ',', false).Length == 1)
				{
					// A last-index argument is matched either as "x.size()-1" or, for a qualified
					// name, as a ".get(" expression ending in ").size()-1".
					if (_g630.Copyright_LorriVik_g631(argument) == instanceName + ".size()-1" || _g630._g634(argument, _g2169._g2179(instanceName, 0) + ".get(") && _g630.Copyright_LorriVik_g636(_g630.Copyright_LorriVik_g631(argument), ").size()-1"))
						line = _g2749._g2790(line, end, 1 + closeParen - end, ".pop_back()");
					else
					{
						if (argument == "0")
							line = _g2749._g2790(line, end, 1 + closeParen - end, ".erase(" + instanceName + ".begin())");
						else if (_g630._g634(argument, "Integer.valueOf") || _g630._g634(argument, "Short.valueOf") || _g630._g634(argument, "Long.valueOf") || _g630._g634(argument, "new "))
						{
							//cannot simply convert List<boxed>.remove(boxed) because of Java's overloaded List.remove(int index) versus List.remove(Object)
							Copyright_LorriVik_g2521._g2544(_g234.JavaCollectionRemoveObjectMethodNotConverted);
						}
						else if (elementType.Length > 0)
						{
							string cppElementType = Copyright_LorriVik_g2141.Copyright_LorriVik_g2156(elementType);
							// For a list of integer elements, remove(index) and remove(element)
							// look alike, so the argument's own type decides. An integer-typed
							// argument with no type arguments or suffix is taken as an index. Any
							// other type is reported.
							if (cppElementType == "short" || cppElementType == "int" || cppElementType == "ConverterCoreTempLong")
							{
								if (_g3154._g2862(argument, out string argumentType, out string argumentTypeArguments, out string argumentTypeSuffix, false, false))
								{
									if (argumentTypeArguments.Length > 0 || argumentTypeSuffix.Length > 0)
										Copyright_LorriVik_g2521._g2544(_g234.JavaCollectionRemoveObjectMethodNotConverted);
									else if (argumentType == "short" || argumentType == "int" || argumentType == "ConverterCoreTempLong")
										line = _g2749._g2790(line, end, 1 + closeParen - end, ".erase(" + instanceName + ".begin() + " + argument + ")");
									else
										Copyright_LorriVik_g2521._g2544(_g234.JavaCollectionRemoveObjectMethodNotConverted);
								}
								else
									Copyright_LorriVik_g2521._g2544(_g234.JavaCollectionRemoveObjectMethodNotConverted);
							}
							else if (_g3154._g3205(argument))
								line = _g2749._g2790(line, end, 1 + closeParen - end, ".erase(" + instanceName + ".begin() + " + argument + ")");
							else
								Copyright_LorriVik_g2521._g2544(_g234.JavaCollectionRemoveObjectMethodNotConverted);
						}
						else if (_g3154._g3205(argument))
							line = _g2749._g2790(line, end, 1 + closeParen - end, ".erase(" + instanceName + ".begin() + " + argument + ")");
						else
							Copyright_LorriVik_g2521._g2544(_g234.JavaCollectionRemoveObjectMethodNotConverted);
					}
				}
			}
			return;
		}

		// The checks from here on run only when no earlier branch returned.
		if (_g795._g899(ref line, ref start, ref end, "empty"))
			return;

		if (_g2577.Copyright_LorriVik_g2596(ref line, instanceName, "set"))
			return;

		if (_g2577._g2594(ref line, instanceName, start, "get"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "ensureCapacity", "reserve"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "listIterator()", "begin()"))
			return;

		if (ConvertCommonCollectionMethods(ref line, instanceName, ref start, ref end))
			return;

		// firstElement() becomes "[0]". lastElement() becomes "[name.size() - 1]" after the name.
		if (end < line.Length)
		{
			if (_g2749._g2773(line, end, ".firstElement()", false, true, true))
			{
				line = _g2749._g2790(line, end, ".firstElement()".Length, "[0]");
				return;
			}
			if (_g2749._g2773(line, end, ".lastElement()", false, true, true))
			{
				line = _g2749._g2790(line, end, ".lastElement()".Length, "[" + instanceName + ".size() - 1]");
				return;
			}
		}

		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "addElement", "push_back"))
			return;

		// Java's setElementAt(obj, index) takes its arguments in the opposite order to set(index,
		// obj). The two are swapped in place so the set-style renamer below can handle the call.
		if (end < line.Length && _g2749._g2773(line, end, ".setElementAt(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			string arguments = _g167._g172(line, openParen);
			if (arguments.Length > 0)
			{
				string[] argumentList = _g2749._g2794(arguments, ',', false);
				if (argumentList.Length == 2)
				{
					string element = argumentList[0].Trim();
					string reorderedArguments = argumentList[1].Trim() + ", " + element; //reverse order
					int closeParen = _g167._g175(line, openParen);
					// The close paren is found again from openParen, which the swap leaves where
					// it was.
					line = _g2749._g2790(line, openParen + 1, closeParen - openParen - 1, reorderedArguments);
				}
			}
		}
		
		if (_g2577.Copyright_LorriVik_g2596(ref line, instanceName, "setElementAt"))
			return;

		if (_g2577._g2594(ref line, instanceName, start, "elementAt"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "removeAllElements", "clear"))
			return;

		// removeElementAt follows the remove rules without the type checks: the last index becomes
		// pop_back(), 0 becomes erase(begin()), and anything else becomes erase(begin() + i).
		if (end < line.Length && _g2749._g2773(line, end, ".removeElementAt(", false, true, true))
		{
			int openParen = line.IndexOf('(', end);
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				string argument = _g167._g173(line, openParen, closeParen);
				if (argument.Length > 0 && _g2749._g2794(argument, ',', false).Length == 1)
				{
					if (_g630.Copyright_LorriVik_g631(argument) == instanceName + ".size()-1")
						line = _g2749._g2790(line, end, 1 + closeParen - end, ".pop_back()");
					else
					{
						if (argument == "0")
							line = _g2749._g2790(line, end, 1 + closeParen - end, ".erase(" + instanceName + ".begin())");
						else
							line = _g2749._g2790(line, end, 1 + closeParen - end, ".erase(" + instanceName + ".begin() + " + argument + ")");
					}
				}
			}
			return;
		}
	}
	
	/// <summary>
	/// Maps Queue and Deque calls onto std::list members. The checks run in order and the first
	/// rename that succeeds returns. Java's Deque push and pop work on the front, so they map to
	/// push_front and pop_front.
	/// </summary>
	public static void ConvertDequeMethods(ref string line, string instanceName, ref int start, ref int end)
	{
		if (_g795._g899(ref line, ref start, ref end, "empty"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "poll()", "pop_front()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "remove()", "pop_front()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "offer", "push_back"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "peek()", "front()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "element()", "front()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "pop()", "pop_front()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "push", "push_front"))
			return;

		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "offerLast", "push_back"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "pollFirst()", "pop_front()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "peekFirst()", "front()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "addLast", "push_back"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "addFirst", "push_front"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "removeLast()", "pop_back()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "removeFirst()", "pop_front()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "getLast()", "back()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "getFirst()", "front()"))
			return;
		
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "listIterator()", "begin()"))
			return;
		
		if (_g2749._g2773(line, end, ".add(", false, true, true)) //Queue has this method, which is the same as offer(), but returns a boolean
		{
			int openParen = line.IndexOf('(', end);
			string argument = _g167._g172(line, openParen);
			if (argument.Length > 0 && _g2749._g2794(argument, ',', false).Length == 1)
				line = _g2749._g2790(line, end, ".add".Length, ".push_back");
			return;
		}
		
		ConvertCommonCollectionMethods(ref line, instanceName, ref start, ref end);
	}
	
	/// <summary>
	/// Only peek() is renamed here, to top(). Everything else goes to the shared conversions.
	/// </summary>
	public static void ConvertStackMethods(ref string line, string instanceName, ref int start, ref int end)
	{
		if (_g2577.Copyright_LorriVik_g2581(ref line, end, "peek()", "top()"))
			return;

		ConvertCommonCollectionMethods(ref line, instanceName, ref start, ref end);
	}
	
	/// <summary>
	/// delete, with two arguments, is renamed to remove, and the call after it is then converted as
	/// a StringBuilder call. toString is renamed to the marker, which ConvertValueOfAndToString
	/// turns back into toString at its end.
	/// </summary>
	public static void ConvertStringBuilderMethods(ref string line, ref int start, ref int end)
	{
		if (_g2577._g2582(ref line, end, "delete", "remove", 2))
		{
			ConvertFollowingCall(ref line, "StringBuilder", ref start, end);
			return;
		}

		_g2577._g2582(ref line, end, "toString", StringBuilderToStringMarker, 0);
	}
	
	/// <summary>
	/// For an iterator variable whose type name _g2293 accepts, and whose initializer ends in
	/// ".iterator()" or ".listIterator()", the declared type becomes the collection's C++ type plus
	/// "::const_iterator". typeArguments is cleared, since the collection's arguments are already
	/// inside the new name. Example: a std::vector&lt;int&gt; list gives
	/// std::vector&lt;int&gt;::const_iterator.
	/// </summary>
	public static void ConvertIteratorType(ref string typeName, ref string typeArguments, string initializer)
	{
		if (initializer.Length == 0)
			return;

		if (_g2293.Copyright_LorriVik_g2336(typeName))
		{
			int iteratorIndex = _g630._g639(initializer, ".iterator()");
			if (iteratorIndex == -1)
				iteratorIndex = _g630._g639(initializer, ".listIterator()");
			if (iteratorIndex > -1)
			{
				string collectionName;
				string collectionExpression = initializer.Substring(0, iteratorIndex);
				// For "map.entrySet().iterator()", the collection is the part before
				// ".entrySet()", so the iterator takes the map's type.
				if (_g630.Copyright_LorriVik_g636(collectionExpression, ".entrySet()"))
				{
					int entrySetIndex = _g630.Copyright_LorriVik_g641(collectionExpression, ".entrySet()");
					collectionName = _g2169.Copyright_LorriVik_g2176(collectionExpression.Substring(0, entrySetIndex), -1);
				}
				else
					collectionName = _g2169.Copyright_LorriVik_g2176(collectionExpression, -1);
				if (collectionName.Length > 0)
				{
					_g3893._g3778._g2897(collectionName, out string collectionType, out string collectionTypeArguments, out string collectionTypeSuffix);
					// If no type is known for the collection, the declaration is left as written.
					if (collectionType.Length > 0)
					{
						typeName = collectionType + collectionTypeArguments + "::const_iterator";
						typeArguments = "";
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns true when the name is followed by a single '=' and the initializer ends in
	/// .iterator(), .listIterator() or .begin(). collectionName then holds the text before the last
	/// '.', minus a trailing .entrySet(); for "m.entrySet().iterator()" it is "m". line is a
	/// by-value parameter, so the normalization below does not reach the caller.
	/// </summary>
	public static bool IsIteratorInitialization(string line, string instanceName, ref string collectionName, int end)
	{
		_g2919.Copyright_LorriVik_g2966(ref line, instanceName);
		if (end < line.Length && _g2749.Copyright_LorriVik_g2811(line, end) == '=')
		{
			int equalsIndex = line.IndexOf('=', end);
			// Checking the character after '=' rules out "==" comparisons.
			if (line[equalsIndex + 1] != '=')
			{
				string initializer = _g2919._g2985(line, equalsIndex, _g2917.None).Trim();
				if (initializer.Length > 0)
				{
					if (_g630.Copyright_LorriVik_g636(initializer, ".iterator()") || _g630.Copyright_LorriVik_g636(initializer, ".listIterator()") || _g630.Copyright_LorriVik_g636(initializer, ".begin()"))
					{
						int dotIndex = initializer.LastIndexOf('.');
						collectionName = initializer.Substring(0, dotIndex);
						if (_g630.Copyright_LorriVik_g636(collectionName, ".entrySet()"))
							collectionName = collectionName.Substring(0, collectionName.Length - ".entrySet()".Length);
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Only reports; nothing is rewritten. next() and hasNext() on an iterator produce a note, and
	/// so do getKey() and getValue() on a dictionary-kind iterator. The key and value checks are
	/// skipped when the line begins with either _g335 text.
	/// </summary>
	public static void CheckIteratorMethods(ref string line, _g794 collectionKind, ref int start, ref int end)
	{
		if (end < line.Length && _g2749._g2773(line, end, ".next()", false, true, true))
		{
			Copyright_LorriVik_g2521._g2544(_g234.IteratorContext);
			return;
		}

		if (end < line.Length && _g2749._g2773(line, end, ".hasNext()", false, true, true))
		{
			Copyright_LorriVik_g2521._g2544(_g234.IteratorContext);
			return;
		}

		if (!_g2749._g2773(line, 0, _g335._g355, true, false, true) && !_g2749._g2773(line, 0, _g335._g393, true, false, true))
		{
			if (collectionKind == _g794.DictionaryType && _g2749._g2773(line, end, ".getKey()", false, false, true))
			{
				Copyright_LorriVik_g2521._g2544(_g234.IteratorContext);
				return;
			}

			if (collectionKind == _g794.DictionaryType && _g2749._g2773(line, end, ".getValue()", false, false, true))
				Copyright_LorriVik_g2521._g2544(_g234.IteratorContext);
		}
	}

	/// <summary>
	/// Runs a new _g3848 converter for typeName. The converter receives the position just past the
	/// call's ')' in the end slot, so the call that follows is converted on the same line. start is
	/// passed through by reference, but afterCall is a local copy, so the caller's end does not
	/// change.
	/// </summary>
	private static void ConvertFollowingCall(ref string line, string typeName, ref int start, int end)
	{
		int openParen = line.IndexOf('(', end);
		if (openParen > -1)
		{
			int closeParen = _g167._g175(line, openParen);
			if (closeParen > -1)
			{
				int afterCall = closeParen + 1;
				_g3848 converter = new _g3848(typeName, _g3913._g3918(typeName), "", "", false, false, false, false, new Copyright_LorriVik_g436(), false);
				converter._g3880(ref line, "", ref start, ref afterCall, "");
			}
		}
	}
	
	/// <summary>
	/// Rewrites java.util.function interfaces as std::function types. When the "java.util.function"
	/// check passes, or under App._g3 with an option, bare names are first qualified, so one search
	/// per interface finds both spellings. Primitive variants map straight to fixed signatures.
	/// Generic ones read their type arguments, each parameter type passing through _g795._g902;
	/// BiFunction&lt;A, B, R&gt;, for example, becomes std::function&lt;R(A', B')&gt;.
	/// </summary>
	public static void ConvertFunctionalInterfaces(ref string line, _g250 includes)
	{
		bool qualifyNames = _g492.Copyright_LorriVik_g506("java.util.function") || (App._g3 && Options._g2352._g2360);
		if (qualifyNames)
			line = _g2749._g2792(line, "Consumer", "java.util.function.Consumer", true, true);
		int consumerIndex = -1;
		while ((consumerIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.Consumer<", consumerIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			// Each hit is replaced from the interface name through its matching '>', which
			// _g167._g197 finds. A hit without a matching '>' is left as written and the search
			// moves on.
			int openAngle = line.IndexOf('<', consumerIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0 && _g2749._g2794(typeArguments, ',', false).Length == 1)
				{
					// Consumer<T> becomes std::function<void(T')>, where T' is T after
					// _g795._g902.
					string parameterType = _g795._g902(typeArguments);
					line = _g2749._g2790(line, consumerIndex, 1 + closeAngle - consumerIndex, "std::function<void(" + parameterType + ")>");
				}
			}
		}

		if (qualifyNames)
			line = _g2749._g2792(line, "BiConsumer", "java.util.function.BiConsumer", true, true);
		int biConsumerIndex = -1;
		while ((biConsumerIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.BiConsumer<", biConsumerIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;
			int openAngle = line.IndexOf('<', biConsumerIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0)
				{
					// BiConsumer needs exactly two type arguments, which become the two parameter
					// types in order.
					string[] typeArgumentList = _g2749._g2794(typeArguments, ',', false);
					if (typeArgumentList.Length == 2)
					{
						string parameterTypes = "";
						for (int i = 0; i < typeArgumentList.Length; i++)
						{
							if (i > 0)
								parameterTypes += ", ";
							parameterTypes += _g795._g902(typeArgumentList[i].Trim());
						}
						line = _g2749._g2790(line, biConsumerIndex, 1 + closeAngle - biConsumerIndex, "std::function<void(" + parameterTypes + ")>");
					}
				}
			}
		}

		// The primitive variants need no argument parsing: IntConsumer becomes
		// std::function<void(int)>, and so on.
		line = _g2749._g2792(line, "java.util.function.IntConsumer", "std::function<void(int)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "IntConsumer", "std::function<void(int)>", true, true);	
		
		line = _g2749._g2792(line, "java.util.function.DoubleConsumer", "std::function<void(double)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "DoubleConsumer", "std::function<void(double)>", true, true);

		line = _g2749._g2792(line, "java.util.function.LongConsumer", "std::function<void(long)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "LongConsumer", "std::function<void(long)>", true, true);
		
		if (qualifyNames)
			line = _g2749._g2792(line, "ObjIntConsumer", "java.util.function.ObjIntConsumer", true, true);
		int objIntConsumerIndex = -1;
		while ((objIntConsumerIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.ObjIntConsumer<", objIntConsumerIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', objIntConsumerIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0 && _g2749._g2794(typeArguments, ',', false).Length == 1)
				{
					string parameterType = _g795._g902(typeArguments);
					// ObjIntConsumer<T> adds a trailing int parameter: std::function<void(T',
					// int)>. The Double and Long variants below add double and long in the same
					// way.
					line = _g2749._g2790(line, objIntConsumerIndex, 1 + closeAngle - objIntConsumerIndex, "std::function<void(" + parameterType + ", int)>");
				}
			}
		}

		if (qualifyNames)
			line = _g2749._g2792(line, "ObjDoubleConsumer", "java.util.function.ObjDoubleConsumer", true, true);
		int objDoubleConsumerIndex = -1;
		while ((objDoubleConsumerIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.ObjDoubleConsumer<", objDoubleConsumerIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', objDoubleConsumerIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0 && _g2749._g2794(typeArguments, ',', false).Length == 1)
				{
					string parameterType = _g795._g902(typeArguments);
					line = _g2749._g2790(line, objDoubleConsumerIndex, 1 + closeAngle - objDoubleConsumerIndex, "std::function<void(" + parameterType + ", double)>");
				}
			}
		}

		if (qualifyNames)
			line = _g2749._g2792(line, "ObjLongConsumer", "java.util.function.ObjLongConsumer", true, true);
		int objLongConsumerIndex = -1;
		while ((objLongConsumerIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.ObjLongConsumer<", objLongConsumerIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', objLongConsumerIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0 && _g2749._g2794(typeArguments, ',', false).Length == 1)
				{
					string parameterType = _g795._g902(typeArguments);
					line = _g2749._g2790(line, objLongConsumerIndex, 1 + closeAngle - objLongConsumerIndex, "std::function<void(" + parameterType + ", long)>");
				}
			}
		}

		if (qualifyNames)
			line = _g2749._g2792(line, "Predicate", "java.util.function.Predicate", true, true);
		int predicateIndex = -1;
		while ((predicateIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.Predicate<", predicateIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;
			int openAngle = line.IndexOf('<', predicateIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0 && _g2749._g2794(typeArguments, ',', false).Length == 1)
				{
					string parameterType = _g795._g902(typeArguments);
					// Predicate<T> becomes std::function<bool(T')>. BiPredicate below takes two
					// parameters.
					line = _g2749._g2790(line, predicateIndex, 1 + closeAngle - predicateIndex, "std::function<bool(" + parameterType + ")>");
				}
			}
		}

		if (qualifyNames)
			line = _g2749._g2792(line, "BiPredicate", "java.util.function.BiPredicate", true, true);
		int biPredicateIndex = -1;
		while ((biPredicateIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.BiPredicate<", biPredicateIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', biPredicateIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0)
				{
					string[] typeArgumentList = _g2749._g2794(typeArguments, ',', false);
					if (typeArgumentList.Length == 2)
					{
						string parameterTypes = "";
						for (int i = 0; i < typeArgumentList.Length; i++)
						{
							if (i > 0)
								parameterTypes += ", ";
							parameterTypes += _g795._g902(typeArgumentList[i].Trim());
						}
						line = _g2749._g2790(line, biPredicateIndex, 1 + closeAngle - biPredicateIndex, "std::function<bool(" + parameterTypes + ")>");
					}
				}
			}
		}

		line = _g2749._g2792(line, "java.util.function.IntPredicate", "std::function<bool(int)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "IntPredicate", "std::function<bool(int)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.DoublePredicate", "std::function<bool(double)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "DoublePredicate", "std::function<bool(double)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.LongPredicate", "std::function<bool(long)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "LongPredicate", "std::function<bool(long)>", true, true);
		
		if (qualifyNames)
			line = _g2749._g2792(line, "Supplier", "java.util.function.Supplier", true, true);
		int supplierIndex = -1;
		while ((supplierIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.Supplier<", supplierIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', supplierIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0 && _g2749._g2794(typeArguments, ',', false).Length == 1)
				{
					// For Supplier<T>, trailing '*' and spaces are trimmed from T. One '*' is put
					// back only when _g795._g840 on the trimmed name returns "*", so that check,
					// not the source text, decides the pointer form.
					string returnType = typeArguments.TrimEnd('*', ' ');
					bool isPointer = _g795._g840(returnType, false) == "*";
					line = _g2749._g2790(line, supplierIndex, 1 + closeAngle - supplierIndex, "std::function<" + returnType + (isPointer ? "*" : "") + "()>");
				}
			}
		}
		
		line = _g2749._g2792(line, "java.util.function.BooleanSupplier", "std::function<bool()>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "BooleanSupplier", "std::function<bool()>", true, true);

		line = _g2749._g2792(line, "java.util.function.IntSupplier", "std::function<int()>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "IntSupplier", "std::function<int()>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.DoubleSupplier", "std::function<double()>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "DoubleSupplier", "std::function<double()>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.LongSupplier", "std::function<long()>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "LongSupplier", "std::function<long()>", true, true);
		
		if (qualifyNames)
			line = _g2749._g2792(line, "BinaryOperator", "java.util.function.BinaryOperator", true, true);
		int binaryOperatorIndex = -1;
		while ((binaryOperatorIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.BinaryOperator<", binaryOperatorIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', binaryOperatorIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0 && _g2749._g2794(typeArguments, ',', false).Length == 1)
				{
					string parameterType = _g795._g902(typeArguments);
					string returnType = typeArguments.TrimEnd('*', ' ');
					bool isPointer = _g795._g840(returnType, false) == "*";
					// BinaryOperator<T> uses T for the return type and both parameters:
					// std::function<T(T', T')>.
					line = _g2749._g2790(line, binaryOperatorIndex, 1 + closeAngle - binaryOperatorIndex, "std::function<" + returnType + (isPointer ? "*" : "") + "(" + parameterType + ", " + parameterType + ")>");
				}
			}
		}
		
		if (qualifyNames)
			line = _g2749._g2792(line, "UnaryOperator", "java.util.function.UnaryOperator", true, true);
		int unaryOperatorIndex = -1;
		while ((unaryOperatorIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.UnaryOperator<", unaryOperatorIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', unaryOperatorIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0 && _g2749._g2794(typeArguments, ',', false).Length == 1)
				{
					string parameterType = _g795._g902(typeArguments);
					string returnType = typeArguments.TrimEnd('*', ' ');
					bool isPointer = _g795._g840(returnType, false) == "*";
					// UnaryOperator<T> becomes std::function<T(T')>, with the return type handled
					// as for Supplier.
					line = _g2749._g2790(line, unaryOperatorIndex, 1 + closeAngle - unaryOperatorIndex, "std::function<" + returnType + (isPointer ? "*" : "") + "(" + parameterType + ")>");
				}
			}
		}
		
		line = _g2749._g2792(line, "java.util.function.DoubleBinaryOperator", "std::function<double(double, double)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "DoubleBinaryOperator", "std::function<double(double, double)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.DoubleUnaryOperator", "std::function<double(double)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "DoubleUnaryOperator", "std::function<double(double)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.IntBinaryOperator", "std::function<int(int, int)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "IntBinaryOperator", "std::function<int(int, int)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.IntUnaryOperator", "std::function<int(int)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "IntUnaryOperator", "std::function<int(int)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.LongBinaryOperator", "std::function<long(long, long)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "LongBinaryOperator", "std::function<long(long, long)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.LongUnaryOperator", "std::function<long(long)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "LongUnaryOperator", "std::function<long(long)>", true, true);
		
		if (qualifyNames)
			line = _g2749._g2792(line, "Function", "java.util.function.Function", true, true);
		int functionIndex = -1;
		while ((functionIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.Function<", functionIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', functionIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0)
				{
					string[] typeArgumentList = _g2749._g2794(typeArguments, ',', false);
					if (typeArgumentList.Length == 2)
					{
						// Function<T, R> becomes std::function<R(T')>. Only the parameter goes
						// through _g795._g902; the return type gets the pointer handling used for
						// Supplier.
						string parameterType = _g795._g902(typeArgumentList[0].Trim());
						string returnType = typeArgumentList[1].Trim().TrimEnd('*', ' ');
						bool isPointer = _g795._g840(returnType, false) == "*";
						line = _g2749._g2790(line, functionIndex, 1 + closeAngle - functionIndex, "std::function<" + returnType + (isPointer ? "*" : "") + "(" + parameterType + ")>");
					}
				}
			}
		}

		if (qualifyNames)
			line = _g2749._g2792(line, "BiFunction", "java.util.function.BiFunction", true, true);
		int biFunctionIndex = -1;
		while ((biFunctionIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.BiFunction<", biFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;
			int openAngle = line.IndexOf('<', biFunctionIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0)
				{
					string[] typeArgumentList = _g2749._g2794(typeArguments, ',', false);
					if (typeArgumentList.Length == 3)
					{
						string parameterTypes = "";
						// The loop stops one short of the last type argument, which is the return
						// type. BiFunction<A, B, R> therefore gives std::function<R(A', B')>.
						for (int i = 0; i < typeArgumentList.Length - 1; i++)
						{
							if (i > 0)
								parameterTypes += ", ";
							parameterTypes += _g795._g902(typeArgumentList[i].Trim());
						}
						string returnType = typeArgumentList[2].Trim().TrimEnd('*', ' ');
						bool isPointer = _g795._g840(returnType, false) == "*";
						line = _g2749._g2790(line, biFunctionIndex, 1 + closeAngle - biFunctionIndex, "std::function<" + returnType + (isPointer ? "*" : "") + "(" + parameterTypes + ")>");
					}
				}
			}
		}
		
		if (qualifyNames)
			line = _g2749._g2792(line, "IntFunction", "java.util.function.IntFunction", true, true);
		int intFunctionIndex = -1;
		while ((intFunctionIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.IntFunction<", intFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', intFunctionIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0)
				{
					string[] typeArgumentList = _g2749._g2794(typeArguments, ',', false);
					if (typeArgumentList.Length == 1)
					{
						string returnType = typeArgumentList[0].Trim().TrimEnd('*', ' ');
						bool isPointer = _g795._g840(returnType, false) == "*";
						// IntFunction<R> becomes std::function<R(int)>. DoubleFunction and
						// LongFunction below use double and long.
						line = _g2749._g2790(line, intFunctionIndex, 1 + closeAngle - intFunctionIndex, "std::function<" + returnType + (isPointer ? "*" : "") + "(int)>");
					}
				}
			}
		}

		if (qualifyNames)
			line = _g2749._g2792(line, "DoubleFunction", "java.util.function.DoubleFunction", true, true);
		int doubleFunctionIndex = -1;
		while ((doubleFunctionIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.DoubleFunction<", doubleFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', doubleFunctionIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0)
				{
					string[] typeArgumentList = _g2749._g2794(typeArguments, ',', false);
					if (typeArgumentList.Length == 1)
					{
						string returnType = typeArgumentList[0].Trim().TrimEnd('*', ' ');
						bool isPointer = _g795._g840(returnType, false) == "*";
						line = _g2749._g2790(line, doubleFunctionIndex, 1 + closeAngle - doubleFunctionIndex, "std::function<" + returnType + (isPointer ? "*" : "") + "(double)>");
					}
				}
			}
		}
		
		if (qualifyNames)
			line = _g2749._g2792(line, "LongFunction", "java.util.function.LongFunction", true, true);
		int longFunctionIndex = -1;
		while ((longFunctionIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.LongFunction<", longFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;
			
			int openAngle = line.IndexOf('<', longFunctionIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0)
				{
					string[] typeArgumentList = _g2749._g2794(typeArguments, ',', false);
					if (typeArgumentList.Length == 1)
					{
						string returnType = typeArgumentList[0].Trim().TrimEnd('*', ' ');
						bool isPointer = _g795._g840(returnType, false) == "*";
						line = _g2749._g2790(line, longFunctionIndex, 1 + closeAngle - longFunctionIndex, "std::function<" + returnType + (isPointer ? "*" : "") + "(long)>");
					}
				}
			}
		}
		
		// These fixed conversion functions need no parsing; DoubleToIntFunction, for example,
		// becomes std::function<int(double)>.
		line = _g2749._g2792(line, "java.util.function.DoubleToIntFunction", "std::function<int(double)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "DoubleToIntFunction", "std::function<int(double)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.DoubleToLongFunction", "std::function<long(double)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "DoubleToLongFunction", "std::function<long(double)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.IntToDoubleFunction", "std::function<double(int)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "IntToDoubleFunction", "std::function<double(int)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.IntToLongFunction", "std::function<long(int)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "IntToLongFunction", "std::function<long(int)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.LongToDoubleFunction", "std::function<double(long)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "LongToDoubleFunction", "std::function<double(long)>", true, true);
		
		line = _g2749._g2792(line, "java.util.function.LongToIntFunction", "std::function<int(long)>", true, true);
		if (qualifyNames)
			line = _g2749._g2792(line, "LongToIntFunction", "std::function<int(long)>", true, true);
		
		if (qualifyNames)
			line = _g2749._g2792(line, "ToDoubleBiFunction", "java.util.function.ToDoubleBiFunction", true, true);
		int toDoubleBiFunctionIndex = -1;
		while ((toDoubleBiFunctionIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.ToDoubleBiFunction<", toDoubleBiFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', toDoubleBiFunctionIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0)
				{
					string[] typeArgumentList = _g2749._g2794(typeArguments, ',', false);
					if (typeArgumentList.Length == 2)
					{
						string parameterTypes = "";
						for (int i = 0; i < typeArgumentList.Length; i++)
						{
							if (i > 0)
								parameterTypes += ", ";
							parameterTypes += _g795._g902(typeArgumentList[i].Trim());
						}
						line = _g2749._g2790(line, toDoubleBiFunctionIndex, 1 + closeAngle - toDoubleBiFunctionIndex, "std::function<double(" + parameterTypes + ")>");
					}
				}
			}
		}

		if (qualifyNames)
			line = _g2749._g2792(line, "ToDoubleFunction", "java.util.function.ToDoubleFunction", true, true);
		int toDoubleFunctionIndex = -1;
		while ((toDoubleFunctionIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.ToDoubleFunction<", toDoubleFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', toDoubleFunctionIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0 && _g2749._g2794(typeArguments, ',', false).Length == 1)
				{
					string parameterType = _g795._g902(typeArguments);
					line = _g2749._g2790(line, toDoubleFunctionIndex, 1 + closeAngle - toDoubleFunctionIndex, "std::function<double(" + parameterType + ")>");
				}
			}
		}
		
		if (qualifyNames)
			line = _g2749._g2792(line, "ToIntBiFunction", "java.util.function.ToIntBiFunction", true, true);
		int toIntBiFunctionIndex = -1;
		while ((toIntBiFunctionIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.ToIntBiFunction<", toIntBiFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', toIntBiFunctionIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0)
				{
					string[] typeArgumentList = _g2749._g2794(typeArguments, ',', false);
					if (typeArgumentList.Length == 2)
					{
						string parameterTypes = "";
						for (int i = 0; i < typeArgumentList.Length; i++)
						{
							if (i > 0)
								parameterTypes += ", ";
							parameterTypes += _g795._g902(typeArgumentList[i].Trim());
						}
						line = _g2749._g2790(line, toIntBiFunctionIndex, 1 + closeAngle - toIntBiFunctionIndex, "std::function<int(" + parameterTypes + ")>");
					}
				}
			}
		}
		
		if (qualifyNames)
			line = _g2749._g2792(line, "ToIntFunction", "java.util.function.ToIntFunction", true, true);
		int toIntFunctionIndex = -1;
		while ((toIntFunctionIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.ToIntFunction<", toIntFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', toIntFunctionIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0 && _g2749._g2794(typeArguments, ',', false).Length == 1)
				{
					string parameterType = _g795._g902(typeArguments);
					line = _g2749._g2790(line, toIntFunctionIndex, 1 + closeAngle - toIntFunctionIndex, "std::function<int(" + parameterType + ")>");
				}
			}
		}
		
		if (qualifyNames)
			line = _g2749._g2792(line, "ToLongBiFunction", "java.util.function.ToLongBiFunction", true, true);
		int toLongBiFunctionIndex = -1;
		while ((toLongBiFunctionIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.ToLongBiFunction<", toLongBiFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', toLongBiFunctionIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0)
				{
					string[] typeArgumentList = _g2749._g2794(typeArguments, ',', false);
					if (typeArgumentList.Length == 2)
					{
						string parameterTypes = "";
						for (int i = 0; i < typeArgumentList.Length; i++)
						{
							if (i > 0)
								parameterTypes += ", ";
							parameterTypes += _g795._g902(typeArgumentList[i].Trim());
						}
						line = _g2749._g2790(line, toLongBiFunctionIndex, 1 + closeAngle - toLongBiFunctionIndex, "std::function<long(" + parameterTypes + ")>");
					}
				}
			}
		}
		
		if (qualifyNames)
			line = _g2749._g2792(line, "ToLongFunction", "java.util.function.ToLongFunction", true, true);
		int toLongFunctionIndex = -1;
		while ((toLongFunctionIndex = _g2749.Copyright_LorriVik_g2796(line, "java.util.function.ToLongFunction<", toLongFunctionIndex + 1, true)) > -1)
		{
			if (App._g69)
				return;

			int openAngle = line.IndexOf('<', toLongFunctionIndex);
			int closeAngle = _g167._g197(line, openAngle);
			if (closeAngle > -1)
			{
				string typeArguments = _g167._g173(line, openAngle, closeAngle);
				if (typeArguments.Length > 0 && _g2749._g2794(typeArguments, ',', false).Length == 1)
				{
					string parameterType = _g795._g902(typeArguments);
					line = _g2749._g2790(line, toLongFunctionIndex, 1 + closeAngle - toLongFunctionIndex, "std::function<long(" + parameterType + ")>");
				}
			}
		}
		
		// The finished line is passed to includes._g289 after every interface has been converted.
		includes._g289(line);
	}
	
	/// <summary>
	/// Stores a field initializer under the current namespace key, and stores nothing when that key
	/// is empty. "= nullptr" is replaced with the type's default value from _g795._g870. A member
	/// initializer keeps only the text after '=', without ';', for a constructor initializer list.
	/// Other initializers become block items, and an array brace initializer is expanded into a
	/// temporary array and a copy loop.
	/// </summary>
	public static void AddInitializer(string fieldName, string declaration, bool isMemberInitializer, string typeName, string typeSuffix, string arraySuffix)
	{
		string namespaceName = _g3777._g3778._g2715;
		if (namespaceName.Length == 0)
			return;
		
		// The default value is chosen for the C++ form of the type name, as returned by
		// _g3913._g3918.
		string defaultValue = _g795._g870(_g3913._g3918(typeName), "", false);
		declaration = _g2749.Copyright_LorriVik_g2791(declaration, "= nullptr", "= " + defaultValue, false, false, true);
		declaration = _g2749.Copyright_LorriVik_g2791(declaration, "=nullptr", "= " + defaultValue, false, false, true);

		if (isMemberInitializer)
		{
			if (!MemberInitializers.ContainsKey(namespaceName))
				MemberInitializers.Add(namespaceName, new List<MemberInitializer>());
			// A declaration without '=' adds nothing. The namespace's list already exists by then,
			// so HasMemberInitializers is true for the namespace from this point on.
			int equalsIndex = declaration.IndexOf('=');
			if (equalsIndex == -1)
				return;
			// Example: "int count = 5;" stores the value "5", which MemberInitializer turns into
			// "count(5)".
			string value = declaration.Substring(equalsIndex + 1).Trim().TrimEnd(';');
			MemberInitializers[namespaceName].Add(new MemberInitializer(fieldName, value));
		}
		else
		{
			if (!InitializerBlockItems.ContainsKey(namespaceName))
				InitializerBlockItems.Add(namespaceName, new List<InitializerBlockItem>());
			// Block items must be complete statements, so a missing ';' is added.
			if (!_g630._g633(declaration, ';'))
				declaration += ";";
			
			if (arraySuffix.Length > 0)
			{
				int equalsIndex = declaration.IndexOf('=');
				// Only a brace list right after '=' is expanded. For field "data", the items are
				// the temporary "temp_data" declaration, a for loop over element <
				// sizeof(temp_data) / sizeof(temp_data[0]), and "data[element] =
				// temp_data[element];".
				if (equalsIndex > -1 && _g2749.Copyright_LorriVik_g2811(declaration, equalsIndex + 1) == '{')
				{
					string indent = _g2749._g2767(declaration);
					string tempName = "temp_" + fieldName;
					string tempDeclaration = indent + typeName + typeSuffix + arraySuffix + " " + tempName + " " + declaration.Substring(equalsIndex);
					string loopHeader = indent + "for (int element = 0; element < sizeof(" + tempName + ") / sizeof(" + tempName + "[0]); element++)";
					// The body line gets one extra indent unit so it sits inside the for loop,
					// which has no braces.
					string loopBody = indent + _g3413._g3422 + fieldName + "[element] = " + tempName + "[element];";
					InitializerBlockItems[namespaceName].Add(new InitializerBlockItem(tempDeclaration));
					InitializerBlockItems[namespaceName].Add(new InitializerBlockItem(loopHeader));
					InitializerBlockItems[namespaceName].Add(new InitializerBlockItem(loopBody));
					return;
				}
			}
			InitializerBlockItems[namespaceName].Add(new InitializerBlockItem(declaration));
		}
	}
	
	/// <summary>
	/// Returns null, not an empty list, when the current namespace has no entries. Callers check
	/// for null before iterating.
	/// </summary>
	private static List<InitializerBlockItem> CurrentInitializerBlockItems
	{
		get
		{
			if (InitializerBlockItems.ContainsKey(_g3777._g3778._g2715))
				return InitializerBlockItems[_g3777._g3778._g2715];
			return null;
		}
	}
	
	private static List<MemberInitializer> CurrentMemberInitializers
	{
		get
		{
			if (MemberInitializers.ContainsKey(_g3777._g3778._g2715))
				return MemberInitializers[_g3777._g3778._g2715];
			return null;
		}
	}
	
	/// <summary>
	/// The block-item list is created only just before an item is added to it, so true here means
	/// at least one block item exists.
	/// </summary>
	public static bool HasInitializerBlockItems
	{
		get
		{
			return InitializerBlockItems.ContainsKey(_g3777._g3778._g2715);
		}
	}
	
	public static bool HasMemberInitializers
	{
		get
		{
			return MemberInitializers.ContainsKey(_g3777._g3778._g2715);
		}
	}
	
	/// <summary>
	/// Joins the current namespace's member initializers as "a(1), b(2)". Returns an empty string
	/// when there are none.
	/// </summary>
	public static string MemberInitializerList
	{
		get
		{
			string result = "";
			if (CurrentMemberInitializers != null)
			{
				foreach (MemberInitializer initializer in CurrentMemberInitializers)
				{
					if (result.Length > 0)
						result += ", ";
					result += initializer.Text;
				}
			}
			return result;
		}
	}
	
	/// <summary>
	/// True when WriteInitializerMethod has emitted a method for the current namespace since the
	/// last Reset.
	/// </summary>
	public static bool HasInitializerMethod
	{
		get
		{
			if (NamespacesWithInitializerMethod.Contains(_g3777._g3778._g2715))
				return true;
			return false;
		}
	}

	/// <summary>
	/// Writes a private void method named _g3413._g3425 that holds the current namespace's block
	/// items. With separateSource, the header gets a declaration and sourceBuilder gets the body,
	/// qualified with _g3777._g3778._g3797; otherwise the whole method goes into headerBuilder.
	/// Nothing is written when there are no items.
	/// </summary>
	public static void WriteInitializerMethod(string line, StringBuilder headerBuilder, StringBuilder sourceBuilder, bool separateSource, string sourceIndent)
	{
		List<InitializerBlockItem> items = CurrentInitializerBlockItems;
		if (items != null && items.Count > 0)
		{
			string namespaceName = _g3777._g3778._g2715;
			if (!NamespacesWithInitializerMethod.Contains(namespaceName))
				NamespacesWithInitializerMethod.Add(namespaceName);

			// Member lines are indented one unit deeper than the given line's indentation; a
			// separate source body starts at sourceIndent instead.
			string memberIndent = _g2749._g2767(line) + _g3413._g3422;
			string bodyIndent;
			if (separateSource)
				bodyIndent = sourceIndent;
			else
				bodyIndent = memberIndent;
			
			headerBuilder.Append("\r\n\r\n" + _g2749._g2767(line) + "private:\r\n" + memberIndent + "void " + _g3413._g3425 + "()");
			if (separateSource)
			{
				headerBuilder.Append(";");
				string classQualifier = separateSource ? _g3777._g3778._g3797 : "";
				sourceBuilder.Append("\r\n\r\n" + bodyIndent + "void " + classQualifier + _g3413._g3425 + "()");
			}
			// Each statement sits one indent unit inside the method braces.
			string statementIndent = bodyIndent + _g3413._g3422;

			StringBuilder target;
			if (separateSource)
				target = sourceBuilder;
			else
				target = headerBuilder;
			target.Append("\r\n" + bodyIndent + "{");
			StringBuilder statements = new StringBuilder();
			foreach (InitializerBlockItem item in items)
				statements.Append("\r\n" + statementIndent + item.Text);
			// All items are joined one per line and passed through _g3740._g3759 in a single call.
			// Its result, not the raw items, is what gets written.
			string convertedStatements = _g3740._g3759(statements.ToString(), true, null, false);
			target.Append("\r\n" + convertedStatements);

			Copyright_LorriVik_g2521.Copyright_LorriVik_g2536();
			target.Append("\r\n" + bodyIndent + "}");
		}
	}
	
	//inner classes
	
	private class InitializerBlockItem
	{
		/// <summary>
		/// One ready-made statement line, including any indentation AddInitializer gave it.
		/// </summary>
		public readonly string Text;
		public InitializerBlockItem(string text)
		{
			Text = text;
		}
	}
	
	/// <summary>
	/// Builds the initializer-list text "name(value)" once, at construction, e.g. "count(5)".
	/// </summary>
	private class MemberInitializer
	{
		private readonly string fieldName;
		private readonly string value;
		public readonly string Text;
		public MemberInitializer(string fieldName, string value)
		{
			this.fieldName = fieldName;
			this.value = value;
			Text = this.fieldName + "(" + this.value + ")";
		}
	}
	
	/// <summary>
	/// One Java type's mapping. The package and full name are kept for GetCppName's checks on
	/// unqualified lookups.
	/// </summary>
	private class TypeMapping
	{
		private readonly string namespaceName;
		private readonly string fullName;
		public readonly string SimpleName;
		public readonly string CppName;
		public TypeMapping(string namespaceName, string fullName, string simpleName, string cppName)
		{
			this.namespaceName = namespaceName;
			this.fullName = fullName;
			SimpleName = simpleName;
			CppName = cppName;
		}

		/// <summary>
		/// A name containing a dot always gets CppName. A bare name gets an empty result if the
		/// _g3893._g3778 check accepts it, which is the same check ReplaceTypeNames uses. java.lang
		/// types, usable in Java without an import, get CppName. java.util types get it when
		/// App._g3 and an option are both set. Any other bare name gets it only if _g3154._g3255
		/// accepts the name with the full name.
		/// </summary>
		public string GetCppName(string javaTypeName)
		{
			if (javaTypeName.IndexOf('.') == -1)
			{
				if (_g3893._g3778.Copyright_LorriVik_g2846(javaTypeName))
					return "";
				if (namespaceName == "java.lang")
					return CppName;
				if (App._g3 && Options._g2352.Copyright_LorriVik_g2356 && namespaceName == "java.util")
					return CppName;
				if (_g3154._g3255(javaTypeName, fullName))
					return CppName;
				return "";
			}
			return CppName;
		}
	}
}
