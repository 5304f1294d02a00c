/// <summary>
/// Builds, as C# strings, the Java source of small helper classes that stand in for C++ features
/// Java lacks: by-reference arguments, C string functions, cin/scanf-style input, rand/srand,
/// std::pair and some std::vector operations. Each helper has a Name property with its simple class
/// name, and most also have a PackageQualified property that prefixes App.HelperClassPackageName
/// when that name is non-empty. A Text property returns the whole Java compilation unit. Every Text
/// property starts with a package line, then the shared FileHeaderText block, and embeds the Name
/// property in the generated declarations, so the name and the emitted class stay in step. Nothing
/// is cached; each property rebuilds its string on every read, and the generated lines end in CRLF.
/// </summary>
internal static class HelperClassesCPlusToJava
{
	private static string FileHeaderText
	{
		get
		{
			return "//\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Northwind Labs Ltd.\r\n" +
			"//\tThis class can be used by anyone provided that the copyright notice remains intact.\r\n" +
			"//";
		}
	}

	public static string RefObjectClassName
	{
		get { return "RefObject"; }
	}
	/// <summary>
	/// Name that converted code can use to refer to the helper. With package "util" this gives
	/// "util.RefObject"; with an empty package name it gives plain "RefObject", with no leading
	/// dot.
	/// </summary>
	public static string RefObjectClassNamePackageQualified
	{
		get
		{
			if (App.HelperClassPackageName.Length > 0)
				return App.HelperClassPackageName + "." + RefObjectClassName;
			return RefObjectClassName;
		}
	}
	/// <summary>
	/// The field name is used for both the field declaration and the constructor assignment in
	/// RefObjectText, so changing it here renames both together.
	/// </summary>
	public static string RefArgValueFieldName
	{
		get { return "argValue"; }
	}
	/// <summary>
	/// Generic wrapper RefObject&lt;T&gt; with one public, mutable field that the constructor sets.
	/// A callee that assigns to the field changes what the caller reads afterwards, which gives the
	/// effect of passing an argument by reference.
	/// </summary>
	public static string RefObjectText
	{
		get
		{
			return "package " + App.HelperClassPackageName + ";\r\n" +
			"\r\n" +
			"//----------------------------------------------------------------------------------------\r\n" +
			FileHeaderText + "\r\n" +
			"//\tThis class is used to replicate the ability to pass arguments by reference in Java.\r\n" +
			"//----------------------------------------------------------------------------------------\r\n" +
			"public final class " + RefObjectClassName + "<T>\r\n" +
			"{\r\n" +
				"\tpublic T " + RefArgValueFieldName + ";\r\n" +
				"\tpublic " + RefObjectClassName + "(T refArg)\r\n" +
				"\t{\r\n" +
					"\t\t" + RefArgValueFieldName + " = refArg;\r\n" +
				"\t}\r\n" +
			"}";
		}
	}

	public static string StringFunctionsClassName
	{
		get { return "StringFunctions"; }
	}
	/// <summary>
	/// Follows the same rule as RefObjectClassNamePackageQualified: an empty package name yields
	/// the bare class name.
	/// </summary>
	public static string StringFunctionsClassNamePackageQualified
	{
		get
		{
			if (App.HelperClassPackageName.Length > 0)
				return App.HelperClassPackageName + "." + StringFunctionsClassName;
			return StringFunctionsClassName;
		}
	}
	/// <summary>
	/// changeCharacter rebuilds the string because Java strings are immutable. For "cat", index 1
	/// and 'o' it builds "c" + "o" + "t" = "cot". At index 0 the prefix is "", and at the last
	/// index the suffix is "". strChr, strRChr and strStr return the tail from the first or last
	/// match onward, and null when there is no match, in place of C's null pointer. For example,
	/// strChr("hello", 'l') gives "llo" and strRChr gives "lo".
	/// </summary>
	public static string StringFunctionsClassText
	{
		// strTok keeps its string and cursor in two static fields that every caller shares, so
		// only one string is tokenized at a time. Pass the string on the first call, then null to
		// continue. The cursor starts at -1, and each call first steps past where the last one
		// stopped. Trace "a,,b" with ",": the first call returns "a" and leaves the position at 1;
		// the second skips to 3 and returns "b", leaving 4; the third sees position equal to
		// length and returns null. A null call before any string was set returns null.
		get
		{
			// isXDigit accepts anything Character.isDigit accepts, plus the letters A-F and a-f
			// found by indexOf in the literal.
			return "package " + App.HelperClassPackageName + ";\r\n" +
			"\r\n" +
				"//----------------------------------------------------------------------------------------\r\n" +
				FileHeaderText + "\r\n" +
				"//\tThis class provides the ability to replicate various classic C string functions\r\n" +
				"//\twhich don't have exact equivalents in the Java framework.\r\n" +
				"//----------------------------------------------------------------------------------------\r\n" +
				"public final class " + StringFunctionsClassName + "\r\n" +
				"{\r\n" +
				// changeCharacter:
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\t//\tThis method allows replacing a single character in a string, to help convert\r\n" +
				"\t//\tC++ code where a single character in a character array is replaced.\r\n" +
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\tpublic static String changeCharacter(String sourceString, int charIndex, char newChar)\r\n" +
				"\t{\r\n" +
					"\t\treturn (charIndex > 0 ? sourceString.substring(0, charIndex) : \"\")\r\n" +
						"\t\t\t+ Character.toString(newChar) + (charIndex < sourceString.length() - 1 ? sourceString.substring(charIndex + 1) : \"\");\r\n" +
				"\t}\r\n" +

				// isXDigit:
				"\r\n" +
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\t//\tThis method replicates the classic C string function 'isxdigit' (and 'iswxdigit').\r\n" +
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\tpublic static boolean isXDigit(char character)\r\n" +
				"\t{\r\n" +
					"\t\tif (Character.isDigit(character))\r\n" +
						"\t\t\treturn true;\r\n" +
					"\t\telse if (\"ABCDEFabcdef\".indexOf(character) > -1)\r\n" +
						"\t\t\treturn true;\r\n" +
					"\t\telse\r\n" +
						"\t\t\treturn false;\r\n" +
				"\t}\r\n" +

				// strChr:
				"\r\n" +
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\t//\tThis method replicates the classic C string function 'strchr' (and 'wcschr').\r\n" +
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\tpublic static String strChr(String stringToSearch, char charToFind)\r\n" +
				"\t{\r\n" +
					"\t\tint index = stringToSearch.indexOf(charToFind);\r\n" +
					"\t\tif (index > -1)\r\n" +
						"\t\t\treturn stringToSearch.substring(index);\r\n" +
					"\t\telse\r\n" +
						"\t\t\treturn null;\r\n" +
				"\t}\r\n" +

				// strRChr:
				"\r\n" +
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\t//\tThis method replicates the classic C string function 'strrchr' (and 'wcsrchr').\r\n" +
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\tpublic static String strRChr(String stringToSearch, char charToFind)\r\n" +
				"\t{\r\n" +
					"\t\tint index = stringToSearch.lastIndexOf(charToFind);\r\n" +
					"\t\tif (index > -1)\r\n" +
						"\t\t\treturn stringToSearch.substring(index);\r\n" +
					"\t\telse\r\n" +
						"\t\t\treturn null;\r\n" +
				"\t}\r\n" +

				// strStr:
				"\r\n" +
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\t//\tThis method replicates the classic C string function 'strstr' (and 'wcsstr').\r\n" +
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\tpublic static String strStr(String stringToSearch, String stringToFind)\r\n" +
				"\t{\r\n" +
					"\t\tint index = stringToSearch.indexOf(stringToFind);\r\n" +
					"\t\tif (index > -1)\r\n" +
						"\t\t\treturn stringToSearch.substring(index);\r\n" +
					"\t\telse\r\n" +
						"\t\t\treturn null;\r\n" +
				"\t}\r\n" +

				// strTok: 
				"\r\n" +
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\t//\tThis method replicates the classic C string function 'strtok' (and 'wcstok').\r\n" +
				"\t//------------------------------------------------------------------------------------\r\n" +
				"\tprivate static String activeString;\r\n" +
				"\tprivate static int activePosition;\r\n" +
				"\tpublic static String strTok(String stringToTokenize, String delimiters)\r\n" +
				"\t{\r\n" +
					"\t\tif (stringToTokenize != null)\r\n" +
					"\t\t{\r\n" +
						"\t\t\tactiveString = stringToTokenize;\r\n" +
						"\t\t\tactivePosition = -1;\r\n" +
					"\t\t}\r\n" +

					"\r\n" +
					"\t\t//the stringToTokenize was never set:\r\n" +
					"\t\tif (activeString == null)\r\n" +
						"\t\t\treturn null;\r\n" +

					"\r\n" +
					"\t\t//all tokens have already been extracted:\r\n" +
					"\t\tif (activePosition == activeString.length())\r\n" +
						"\t\t\treturn null;\r\n" +

					"\r\n" +
					"\t\t//bypass delimiters:\r\n" +
					"\t\tactivePosition++;\r\n" +
					"\t\twhile (activePosition < activeString.length() && delimiters.indexOf(activeString.charAt(activePosition)) > -1)\r\n" +
					"\t\t{\r\n" +
						"\t\t\tactivePosition++;\r\n" +
					"\t\t}\r\n" +

					"\r\n" +
					"\t\t//only delimiters were left, so return null:\r\n" +
					"\t\tif (activePosition == activeString.length())\r\n" +
						"\t\t\treturn null;\r\n" +

					"\r\n" +
					"\t\t//get starting position of string to return:\r\n" +
					"\t\tint startingPosition = activePosition;\r\n" +

					"\r\n" +
					"\t\t//read until next delimiter:\r\n" +
					"\t\tdo\r\n" +
					"\t\t{\r\n" +
						"\t\t\tactivePosition++;\r\n" +
					"\t\t} while (activePosition < activeString.length() && delimiters.indexOf(activeString.charAt(activePosition)) == -1);\r\n" +

					"\r\n" +
					"\t\treturn activeString.substring(startingPosition, activePosition);\r\n" +
				"\t}\r\n" +
			"}";
		}
	}

	/// <summary>
	/// The class name is used both in the class declaration below and as the name by which the
	/// generated class is known.
	/// </summary>
	public static string ConsoleInputClassName
	{
		get { return "ConsoleInput"; }
	}
	/// <summary>
	/// readToWhiteSpace reads System.in one byte at a time, cast to char. It drops leading
	/// whitespace, or keeps it when skipLeadingWhiteSpace is false, then keeps the first
	/// non-whitespace character and continues until whitespace or end of input. End of input shows
	/// up as (char)-1, since read returns -1 there. For input "  42 x", skip true yields "42" and
	/// skip false yields "  42". The whitespace that ends the word is consumed and not returned.
	/// goodLastRead is set only here, and is true when anything was collected.
	/// </summary>
	public static string ConsoleInputClassText
	{
		// The shorter scanfRead overloads pass null and -1. A maxFieldLength of -1 means no limit,
		// because input.length() is never -1. With no sequence and maxFieldLength 3, reading
		// "12345" returns "123" and leaves "45" in the stream. In unwantedSequence, each
		// non-whitespace character must match the next input character or the method returns null.
		// A whitespace character in it instead skips a whole run of input whitespace.
		get
		{
			// After the sequence is matched, the character read last starts the result and counts
			// toward maxFieldLength. With maxFieldLength 1 it is returned on its own, before the
			// reading loop runs.
			return "package " + App.HelperClassPackageName + ";\r\n" +
			"\r\n" +
				"//----------------------------------------------------------------------------------------\r\n" +
				FileHeaderText + "\r\n" +
				"//\tThis class provides the ability to convert basic C++ 'cin' behavior.\r\n" +
				"//----------------------------------------------------------------------------------------\r\n" +
				"public final class " + ConsoleInputClassName + "\r\n" +
				"{\r\n" +
				"\tprivate static boolean goodLastRead = false;\r\n" +
				"\tpublic static boolean lastReadWasGood()\r\n" +
				"\t{\r\n" +
					"\t\treturn goodLastRead;\r\n" +
				"\t}\r\n" +

				"\r\n" +
				"\tpublic static String readToWhiteSpace(boolean skipLeadingWhiteSpace) throws java.io.IOException\r\n" +
				"\t{\r\n" +
					"\t\tString input = \"\";\r\n" +
					"\t\tchar nextChar;\r\n" +
					"\t\twhile (Character.isWhitespace(nextChar = (char)System.in.read()))\r\n" +
					"\t\t{\r\n" +
						"\t\t\t//accumulate leading white space if skipLeadingWhiteSpace is false:\r\n" +
						"\t\t\tif (!skipLeadingWhiteSpace)\r\n" +
						"\t\t\t{\r\n" +
							"\t\t\t\tinput += nextChar;\r\n" +
						"\t\t\t}\r\n" +
					"\t\t}\r\n" +
					"\t\t//the first non white space character:\r\n" +
					"\t\tinput += nextChar;\r\n" +

					"\r\n" +
					"\t\t//accumulate characters until white space is reached:\r\n" +
					"\t\twhile ((nextChar = (char)System.in.read()) != (char)-1 && !Character.isWhitespace(nextChar))\r\n" +
					"\t\t{\r\n" +
						"\t\t\tinput += nextChar;\r\n" +
					"\t\t}\r\n" +

					"\r\n" +
					"\t\tgoodLastRead = input.length() > 0;\r\n" +
					"\t\treturn input;\r\n" +
				"\t}\r\n" +

				"\r\n" +
				"\tpublic static String scanfRead() throws java.io.IOException\r\n" +
				"\t{\r\n" +
					"\t\treturn scanfRead(null, -1);\r\n" +
				"\t}\r\n" +

				"\r\n" +
				"\tpublic static String scanfRead(String unwantedSequence) throws java.io.IOException\r\n" +
				"\t{\r\n" +
					"\t\treturn scanfRead(unwantedSequence, -1);\r\n" +
				"\t}\r\n" +

				"\r\n" +
				"\tpublic static String scanfRead(String unwantedSequence, int maxFieldLength) throws java.io.IOException\r\n" +
				"\t{\r\n" +
					"\t\tString input = \"\";\r\n" +

					"\r\n" +
					"\t\tchar nextChar;\r\n" +
					"\t\tif (unwantedSequence != null)\r\n" +
					"\t\t{\r\n" +
						"\t\t\tnextChar = '\\0';\r\n" +
						"\t\t\tfor (int charIndex = 0; charIndex < unwantedSequence.length(); charIndex++)\r\n" +
						"\t\t\t{\r\n" +
							"\t\t\t\tif (Character.isWhitespace(unwantedSequence.charAt(charIndex)))\r\n" +
							"\t\t\t\t{\r\n" +
								"\t\t\t\t\t//ignore all subsequent white space:\r\n" +
								"\t\t\t\t\twhile (Character.isWhitespace(nextChar = (char)System.in.read()))\r\n" +
								"\t\t\t\t\t{\r\n" +
								"\t\t\t\t\t}\r\n" +
							"\t\t\t\t}\r\n" +
							"\t\t\t\telse\r\n" +
							"\t\t\t\t{\r\n" +
								"\t\t\t\t\t//ensure each character matches the expected character in the sequence:\r\n" +
								"\t\t\t\t\tnextChar = (char)System.in.read();\r\n" +
								"\t\t\t\t\tif (nextChar != unwantedSequence.charAt(charIndex))\r\n" +
									"\t\t\t\t\t\treturn null;\r\n" +
							"\t\t\t\t}\r\n" +
						"\t\t\t}\r\n" +

						"\r\n" +
						"\t\t\tinput = (new Character(nextChar)).toString();\r\n" +
						"\t\t\tif (maxFieldLength == 1)\r\n" +
							"\t\t\t\treturn input;\r\n" +
					"\t\t}\r\n" +

					"\r\n" +
					"\t\twhile ((nextChar = (char)System.in.read()) != (char)-1 && !Character.isWhitespace(nextChar))\r\n" +
					"\t\t{\r\n" +
						"\t\t\tinput += nextChar;\r\n" +
						"\t\t\tif (maxFieldLength == input.length())\r\n" +
							"\t\t\t\treturn input;\r\n" +
					"\t\t}\r\n" +

					"\r\n" +
					"\t\treturn input;\r\n" +
				"\t}\r\n" +
			"}";
		}
	}

	public static string RandomNumberClassName
	{
		get { return "RandomNumbers"; }
	}
	public static string RandomNumberClassNamePackageQualified
	{
		get
		{
			if (App.HelperClassPackageName.Length > 0)
				return App.HelperClassPackageName + "." + RandomNumberClassName;
			return RandomNumberClassName;
		}
	}
	/// <summary>
	/// One static java.util.Random is shared by all calls. Each nextNumber overload calls seed()
	/// lazily if none exists yet, so calling seed(int) before the first nextNumber gives a
	/// repeatable sequence, and calling either seed later starts a new sequence. nextNumber() can
	/// return any int, including negatives. nextNumber(ceiling) returns 0 to ceiling - 1, so a
	/// ceiling of 6 gives 0 to 5, and java.util.Random throws for a ceiling of zero or less.
	/// </summary>
	public static string RandomNumberClassText
	{
		get
		{
			return "package " + App.HelperClassPackageName + ";\r\n" +
			"\r\n" +
				"//----------------------------------------------------------------------------------------\r\n" +
				FileHeaderText + "\r\n" +
				"//\tThis class provides the ability to replicate the behavior of the C/C++ functions for \r\n" +
				"//\tgenerating random numbers.\r\n" +
				"//\t'rand' converts to the parameterless overload of NextNumber\r\n" +
				"//\t'random' converts to the single-parameter overload of NextNumber\r\n" +
				"//\t'randomize' converts to the parameterless overload of Seed\r\n" +
				"//\t'srand' converts to the single-parameter overload of Seed\r\n" +
				"//----------------------------------------------------------------------------------------\r\n" +
				"public final class " + RandomNumberClassName + "\r\n" +
				"{\r\n" +
					"\tprivate static java.util.Random r;\r\n" +

					"\r\n" +
					"\tpublic static int nextNumber()\r\n" +
					"\t{\r\n" +
						"\t\tif (r == null)\r\n" +
							"\t\t\tseed();\r\n" +

						"\r\n" +
						"\t\treturn r.nextInt();\r\n" +
					"\t}\r\n" +

					"\r\n" +
					"\tpublic static int nextNumber(int ceiling)\r\n" +
					"\t{\r\n" +
						"\t\tif (r == null)\r\n" +
							"\t\t\tseed();\r\n" +

						"\r\n" +
						"\t\treturn r.nextInt(ceiling);\r\n" +
					"\t}\r\n" +

					"\r\n" +
					"\tpublic static void seed()\r\n" +
					"\t{\r\n" +
						"\t\tr = new java.util.Random();\r\n" +
					"\t}\r\n" +

					"\r\n" +
					"\tpublic static void seed(int seed)\r\n" +
					"\t{\r\n" +
						"\t\tr = new java.util.Random(seed);\r\n" +
					"\t}\r\n" +
			"}";
		}
	}

	public static string PairTupleClassName
	{
		get { return "Pair"; }
	}
	/// <summary>
	/// Same package-prefix rule as the other qualified names, giving, for example, "util.Pair".
	/// </summary>
	public static string PairTupleClassNamePackageQualified
	{
		get
		{
			if (App.HelperClassPackageName.Length > 0)
				return App.HelperClassPackageName + "." + PairTupleClassName;
			return PairTupleClassName;
		}
	}
	/// <summary>
	/// Pair&lt;T1, T2&gt; exposes first and second as public mutable fields, as std::pair does. The
	/// no-argument constructor sets both to null. The copy constructor copies the two field
	/// references, so objects held by the original are shared with the copy rather than duplicated.
	/// </summary>
	public static string PairTupleClassText
	{
		get
		{
			return "package " + App.HelperClassPackageName + ";\r\n" +
			"\r\n" +
				"//----------------------------------------------------------------------------------------\r\n" +
				FileHeaderText + "\r\n" +
				"//\tThis class replaces the C++ std::pair type.\r\n" +
				"//----------------------------------------------------------------------------------------\r\n" +
				"public final class " + PairTupleClassName + "<T1, T2>\r\n" +
				"{\r\n" +
					"\tpublic T1 first;\r\n" +
					"\tpublic T2 second;\r\n" +

					"\r\n" +
					"\tpublic " + PairTupleClassName + "()\r\n" +
					"\t{\r\n" +
						"\t\tfirst = null;\r\n" +
						"\t\tsecond = null;\r\n" +
					"\t}\r\n" +

					"\r\n" +
					"\tpublic " + PairTupleClassName + "(T1 firstValue, T2 secondValue)\r\n" +
					"\t{\r\n" +
						"\t\tfirst = firstValue;\r\n" +
						"\t\tsecond = secondValue;\r\n" +
					"\t}\r\n" +

					"\r\n" +
					"\tpublic " + PairTupleClassName + "(" + PairTupleClassName + "<T1, T2> pairToCopy)\r\n" +
					"\t{\r\n" +
						"\t\tfirst = pairToCopy.first;\r\n" +
						"\t\tsecond = pairToCopy.second;\r\n" +
					"\t}\r\n" +
			"}";
		}
	}

	public static string VectorHelperClassName
	{
		get { return "VectorHelper"; }
	}
	/// <summary>
	/// Prefixes the package name only when one is set; otherwise returns "VectorHelper".
	/// </summary>
	public static string VectorHelperClassNamePackageQualified
	{
		get
		{
			if (App.HelperClassPackageName.Length > 0)
				return App.HelperClassPackageName + "." + VectorHelperClassName;
			return VectorHelperClassName;
		}
	}
	/// <summary>
	/// resize shrinks by removing from the last index downward, so the indices still to be removed
	/// stay valid. Going from size 5 to 2 removes indices 4, 3 and 2. Growing from 2 to 4 appends
	/// value twice, and every new slot holds the same value reference. The two-argument overload
	/// pads with null. An equal size leaves the list untouched.
	/// </summary>
	public static string VectorHelperText
	{
		// swap copies list1 into temp before clearing it, since clearing first would lose its
		// contents. Both list objects keep their identity and only their contents are exchanged,
		// so other references to either list see the change.
		get
		{
			// initializedArrayList adds value size times, so a size of zero or less gives an empty
			// list. The three-argument nestedArrayList calls initializedArrayList once per outer
			// slot, so each inner list is a separate object even though all of them hold the same
			// value reference. The import line sits after the header comments and before the
			// class, which Java allows because comments may come before imports.
			return "package " + App.HelperClassPackageName + ";\r\n" +
			"\r\n" +
				"//----------------------------------------------------------------------------------------\r\n" +
				FileHeaderText + "\r\n" +
				"//\tThis class is used to convert some of the C++ std::vector methods to Java.\r\n" +
				"//----------------------------------------------------------------------------------------\r\n" +
				"import java.util.*;\r\n" +
				"\r\n" +
				"public final class " + VectorHelperClassName + "\r\n" +
				"{\r\n" +
				// resize:
					"\tpublic static <T> void resize(ArrayList<T> list, int newSize)\r\n" +
					"\t{\r\n" +
						"\t\tresize(list, newSize, null);\r\n" +
					"\t}\r\n" +

					"\r\n" +
					"\tpublic static <T> void resize(ArrayList<T> list, int newSize, T value)\r\n" +
					"\t{\r\n" +
						"\t\tif (list.size() > newSize)\r\n" +
						"\t\t{\r\n" +
						"\t\t\tfor (int i = list.size() - 1; i >= newSize; i--)\r\n" +
							"\t\t\t{\r\n" +
							"\t\t\t\tlist.remove(i);\r\n" +
							"\t\t\t}\r\n" +
						"\t\t}\r\n" +
						"\t\telse if (list.size() < newSize)\r\n" +
						"\t\t{\r\n" +
						"\t\t\tfor (int i = list.size(); i < newSize; i++)\r\n" +
							"\t\t\t{\r\n" +
							"\t\t\t\tlist.add(value);\r\n" +
							"\t\t\t}\r\n" +
						"\t\t}\r\n" +
					"\t}\r\n" +

				// swap:
					"\r\n" +
					"\tpublic static <T> void swap(ArrayList<T> list1, ArrayList<T> list2)\r\n" +
					"\t{\r\n" +
						"\t\tArrayList<T> temp = new ArrayList<T>(list1);\r\n" +
						"\t\tlist1.clear();\r\n" +
						"\t\tlist1.addAll(list2);\r\n" +
						"\t\tlist2.clear();\r\n" +
						"\t\tlist2.addAll(temp);\r\n" +
					"\t}\r\n" +

				// initializedArrayList:
					"\r\n" +
					"\tpublic static <T> ArrayList<T> initializedArrayList(int size, T value)\r\n" +
					"\t{\r\n" +
						"\t\tArrayList<T> temp = new ArrayList<T>();\r\n" +
						"\t\tfor (int count = 1; count <= size; count++)\r\n" +
						"\t\t{\r\n" +
							"\t\t\ttemp.add(value);\r\n" +
						"\t\t}\r\n" +

					"\r\n" +
						"\t\treturn temp;\r\n" +
					"\t}\r\n" +

				// nestedArrayList:
					"\r\n" +
					"\tpublic static <T> ArrayList<ArrayList<T>> nestedArrayList(int outerSize, int innerSize)\r\n" +
					"\t{\r\n" +
						"\t\tArrayList<ArrayList<T>> temp = new ArrayList<ArrayList<T>>();\r\n" +
						"\t\tfor (int count = 1; count <= outerSize; count++)\r\n" +
						"\t\t{\r\n" +
							"\t\t\ttemp.add(new ArrayList<T>(innerSize));\r\n" +
						"\t\t}\r\n" +

					"\r\n" +
						"\t\treturn temp;\r\n" +
					"\t}\r\n" +

					"\r\n" +
					"\tpublic static <T> ArrayList<ArrayList<T>> nestedArrayList(int outerSize, int innerSize, T value)\r\n" +
					"\t{\r\n" +
						"\t\tArrayList<ArrayList<T>> temp = new ArrayList<ArrayList<T>>();\r\n" +
						"\t\tfor (int count = 1; count <= outerSize; count++)\r\n" +
						"\t\t{\r\n" +
							"\t\t\ttemp.add(initializedArrayList(innerSize, value));\r\n" +
						"\t\t}\r\n" +

					"\r\n" +
						"\t\treturn temp;\r\n" +
					"\t}\r\n" +
			"}";
		}
	}
}
