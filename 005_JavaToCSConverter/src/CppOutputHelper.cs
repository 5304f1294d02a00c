/*
 * Post-processes generated C++ text and builds the text of a C++ main function. ApplyModuleSyntax
 * turns the code into module form when modules are on. The two string helpers swap type names and
 * literal prefixes for the chosen string class. BuildMainFunction overwrites the static
 * MainFunctionCode and the main output file name on each call, and uses ConvertedArgumentsCode for
 * string classes that need decoding.
 */
using System;

internal static class CppOutputHelper
{
	/// <summary>
	/// Set only by BuildMainFunction, which uses it to name the main output file.
	/// </summary>
	private static string mainFileBaseName;

	public static string MainFunctionCode
	{ get; private set; }

	public static string ApplyModuleSyntax(string code, string moduleName)
	{
		if (!ModuleOptions.UseModules)
		{
			return code;
		}

		// The module declaration goes first, and each class that starts right after a CRLF is
		// exported.
		code = "\r\n\r\nexport module " + moduleName + ";\r\n\r\n" + code;
		code = code.Replace("\r\nclass ", "\r\nexport class ");
		int includeIndex = -1;

		// Each "#include <x>" becomes "import <x>;". The semicolon is inserted after '>' before
		// the 8-character "#include" is replaced by the 6-character "import", so closeIndex is
		// still valid when used. The search then resumes past the new "import". Quoted includes do
		// not match "#include <" and are left unchanged.
		while ((includeIndex = StringHelper.IndexOfOrdinal(code, "#include <", includeIndex + 1)) > -1)
		{
			int closeIndex = code.IndexOf('>', includeIndex);
			code = code.Insert(closeIndex + 1, ";");
			code = CodeText.ReplaceAt(code, includeIndex, "#include".Length, "import");
		}

		return code;
	}

	public static string ApplyStdStringType(string code)
	{
		if (Options.StringOptions.StringClass == StringType.StdString)
		{
			// The last two replacements put back the wstring_to_string signature and body that the
			// earlier ones narrowed. For example, "const std::wstring& wstr" had become "const
			// std::string& wstr", so the helper keeps taking a std::wstring.
			return code.Replace("std::wstring", "std::string").Replace("wchar_t", "char").Replace("std::wostringstream", "std::ostringstream").Replace("std::wistringstream", "std::istringstream").Replace("generic_wstring", "generic_string").Replace("L\"", "\"").Replace("L'", "'").Replace("std::string wstring_to_string(const std::string& wstr)", "std::string wstring_to_string(const std::wstring& wstr)").Replace("return std::string_convert<std::codecvt_utf8<char>, char>().to_bytes(wstr);", "return std::wstring_convert<std::codecvt_utf8<wchar_t>, wchar_t>().to_bytes(wstr);");
		}

		return code;
	}

	public static string ApplyStdU32StringType(string code)
	{
		if (Options.StringOptions.StringClass == StringType.StdU32String)
		{
			// The converter type is replaced before char16_t. If char16_t went first, the
			// converter text would no longer match and its codecvt_utf8_utf16 facet would stay.
			// Literal prefixes u" and u' become U" and U'.
			return code.Replace("std::u16string", "std::u32string").Replace("std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>", "std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t>").Replace("char16_t", "char32_t").Replace("generic_u16string", "generic_u32string").Replace("u\"", "U\"").Replace("u'", "U'");
		}

		return code;
	}

	public static void BuildMainFunction(bool hasArguments)
	{
		MainFunctionCode = "";
		mainFileBaseName = ConversionEngine.Instance.GetMainClassName();

		if (App.IsSnippetConversion && mainFileBaseName.Length == 0)
		{
			mainFileBaseName = "snippet";
		}

		OutputFiles.Clear(OutputFileKind.MainFunction);
		// For example, main class "Foo" gives "foo_main.cpp", and a snippet with no main class
		// gives "snippet_main.cpp".
		OutputFiles.SetFileName(OutputFileKind.MainFunction, mainFileBaseName.ToLower() + "_main.cpp");

		string headerName = HeaderFiles.MainHeaderName;

		// An argument-taking main needs string and vector headers. Locale and codecvt are added
		// for every string class except std::string, which copies argv directly.
		if (hasArguments)
		{
			MainFunctionCode = MainFunctionCode + "#include <string>";
			MainFunctionCode = MainFunctionCode + "\r\n" + "#include <vector>";

			if (Options.StringOptions.StringClass != StringType.StdString)
			{
				MainFunctionCode = MainFunctionCode + "\r\n" + "#include <locale>";
				MainFunctionCode = MainFunctionCode + "\r\n" + "#include <codecvt>";
			}

			if (headerName.Length > 0)
			{
				MainFunctionCode = MainFunctionCode + "\r\n" + "#include \"" + headerName + "\"";
			}
		}
		else if (headerName.Length > 0)
		{
			MainFunctionCode = MainFunctionCode + "#include \"" + headerName + "\"";
		}

		MainFunctionCode = MainFunctionCode + "\r\n";
		MainFunctionCode = MainFunctionCode + "\r\n" + "int main(int argc, char **argv)";
		MainFunctionCode = MainFunctionCode + "\r\n" + "{";

		string mainMethodName;

		if (App.IsJavaSource)
		{
			mainMethodName = "main";
		}
		else
		{
			mainMethodName = "Main";
		}

		// A namespace "a.b" becomes the call prefix "a::b::", and an empty namespace gives no
		// prefix.
		string namespacePrefix = ConversionEngine.Instance.MainClassNamespace.Replace(".", "::");

		if (namespacePrefix.Length > 0)
		{
			namespacePrefix = namespacePrefix + "::";
		}

		string indent;

		if (Options.IndentOptions.UseTabs)
		{
			indent = "\t";
		}
		else
		{
			indent = Indentation.IndentString;
		}

		// The Java arguments are passed as a vector built from argv without the program name.
		if (hasArguments)
		{
			if (Options.StringOptions.StringClass == StringType.StdWString)
			{
				MainFunctionCode = MainFunctionCode + ConvertedArgumentsCode(indent, "std::wstring", "std::wstring_convert<std::codecvt_utf8<wchar_t>, wchar_t>");
			}
			else if (Options.StringOptions.StringClass == StringType.StdString)
			{
				// std::string needs no decoding, so the vector is built straight from the argv
				// range.
				MainFunctionCode = MainFunctionCode + "\r\n" + indent + "std::vector<std::string> args(argv + 1, argv + argc);";
			}
			else if (Options.StringOptions.StringClass == StringType.StdU8String)
			{
				MainFunctionCode = MainFunctionCode + "\r\n" + indent + "std::vector<std::u8string> args;";
				MainFunctionCode = MainFunctionCode + "\r\n" + indent + "for (int i = 1; i < argc; i++)";
				// Each argument's bytes are copied as they are into a u8string, with no conversion
				// step.
				MainFunctionCode = MainFunctionCode + "\r\n" + indent + indent + "args.emplace_back(argv[i], argv[i] + std::char_traits<char>::length(argv[i]));";
			}
			else if (Options.StringOptions.StringClass == StringType.StdU16String)
			{
				MainFunctionCode = MainFunctionCode + ConvertedArgumentsCode(indent, "std::u16string", "std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>");
			}
			else if (Options.StringOptions.StringClass == StringType.StdU32String)
			{
				MainFunctionCode = MainFunctionCode + ConvertedArgumentsCode(indent, "std::u32string", "std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t>");
			}

			MainFunctionCode = MainFunctionCode + "\r\n" + indent + namespacePrefix + mainMethodName + "(args);";
		}
		else
		{
			MainFunctionCode = MainFunctionCode + "\r\n" + indent + namespacePrefix + mainMethodName + "();";
		}

		MainFunctionCode = MainFunctionCode + "\r\n" + "}";

		// A snippet conversion omits the final line break.
		if (!App.IsSnippetConversion)
		{
			MainFunctionCode = MainFunctionCode + "\r\n";
		}
	}

	/// <summary>
	/// Emits a converter object and a loop that decodes each argv element from UTF-8 with
	/// from_bytes into the given string type. The loop body is indented two levels.
	/// </summary>
	private static string ConvertedArgumentsCode(string indent, string stringType, string converterType)
	{
		string code = "\r\n" + indent + converterType + " converter;";
		code = code + "\r\n" + indent + "std::vector<" + stringType + "> args;";
		code = code + "\r\n" + indent + "for (int i = 1; i < argc; i++)";
		code = code + "\r\n" + indent + "{";
		code = code + "\r\n" + indent + indent + "args.push_back(converter.from_bytes(argv[i]));";
		code = code + "\r\n" + indent + "}";
		return code;
	}
}
