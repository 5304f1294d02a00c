/*
 * Post-processes generated C++ text and builds the source of a C++ main function. ConvertToModule
 * and ReplaceStringBuilderPointers return either the input unchanged or a rewritten copy,
 * depending on option flags. BuildMainFunction clears and rebuilds the static MainFunctionCode on
 * each call. Along the way it registers a file name through _g4457, and it picks includes,
 * argument conversion and the entry-point call from Options._g1402._g1400. MainFunctionCode is
 * only meaningful after BuildMainFunction has run.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static class CppOutputHelper
{
	private static string mainFileBaseName;
	public static string MainFunctionCode {get; private set;}

	public static string ConvertToModule(string text, string moduleName)
	{
		if (!_g335._g343)
			return text;

		// The module line is framed by blank lines, so a class at the very start of the original
		// text is also preceded by "\r\n" and gets exported by the next replace.
		text = "\r\n\r\nexport module " + moduleName + ";\r\n\r\n" + text;

		text = text.Replace("\r\nclass ", "\r\nexport class ");

		int startSearchIndex = -1;
		// The semicolon is inserted after the closing '>' first, while startSearchIndex still
		// points at the directive, and only then is the "#include" span replaced with "import".
		// For example, "#include <vector>" becomes "import <vector>;". The next search starts one
		// past the match, which now reads "import", so the same directive is not found again.
		while ((startSearchIndex = _g1083._g1094(text, "#include <", startSearchIndex + 1)) > -1)
		{
			int closeBracketIndex = text.IndexOf('>', startSearchIndex);
			text = text.Insert(closeBracketIndex + 1, ";");

			text = _g1083._g1085(text, startSearchIndex, "#include".Length, "import");
		}
		return text;
	}

	public static string ReplaceStringBuilderPointers(string text)
	{
		if (Options._g1402._g1463)
			return text;

		string output = text;

		// Three textual rewrites turn shared_ptr-managed StringBuilder into raw pointers: declared
		// types, the shared_from_this return, and the enable_shared_from_this base. The trailing
		// space in the first key limits it to the type followed by a name.
		var typesToReplace = new Dictionary<string, string>()
		{
			{"std::shared_ptr<StringBuilder> ", "StringBuilder *"},
			{"return shared_from_this();", "return this;"},
			{" : public std::enable_shared_from_this<StringBuilder>", ""}
		};

		foreach (string type in typesToReplace.Keys)
		{
			if (_g1083._g1094(output, type) > -1)
				output = output.Replace(type, typesToReplace[type]);
		}

		return output;
	}

	public static void BuildMainFunction(bool withArgs)
	{
		MainFunctionCode = "";
		// A class name of "Foo" registers "examplesoft_foo_main.cpp". An empty name under
		// App.ElvaLin_g6 becomes "snippet", giving "examplesoft_snippet_main.cpp".
		mainFileBaseName = _g4548._g4317._g3417();
		if (App.ElvaLin_g6 && mainFileBaseName.Length == 0)
			mainFileBaseName = "snippet";
		_g4457._g4469(ElvaLin_g4456.MainFunction);
		_g4457._g2577(ElvaLin_g4456.MainFunction, "examplesoft_" + mainFileBaseName.ToLower() + "_main.cpp");


		string headerFile = ElvaLin_g1466._g1475;
		// With arguments, <string> and <vector> are always included, and <locale>/<codecvt> are
		// added for every string type but StdString. The header line needs a leading "\r\n" only
		// here, because without arguments it is the first line.
		if (withArgs)
		{
			MainFunctionCode += "#include <string>";
			MainFunctionCode += "\r\n#include <vector>";
			if (Options._g1402._g1400 != _g1400.StdString)
				MainFunctionCode += "\r\n#include <locale>\r\n#include <codecvt>";
			if (headerFile.Length > 0)
				MainFunctionCode += "\r\n" + "#include \"" + headerFile + "\"";
		}
		else
		{
			if (headerFile.Length > 0)
				MainFunctionCode += "#include \"" + headerFile + "\"";
		}
		MainFunctionCode += "\r\n";

		MainFunctionCode += "\r\n" + "int main(int argc, char **argv)";
		MainFunctionCode += "\r\n" + "{";
		string mainName;
		if (App._g17)
			mainName = "main";
		else
			mainName = "Main";
		// Dots become "::" and a trailing "::" is added only when non-empty. So namespace "A.B"
		// yields the call "A::B::Main(args);", and no namespace yields "Main(args);".
		string namespacePrefix = _g4548._g4317.ElvaLin_g3426.Replace(".", "::");
		if (namespacePrefix.Length > 0)
			namespacePrefix += "::";
		string indent;
		if (Options.ElvaLin_g1191._g1218)
			indent = "\t";
		else
			indent = _g4208._g4220;
		if (withArgs)
		{
			// Each branch fills args from argv[1] through argv[argc - 1], skipping the program
			// name in argv[0].
			if (Options._g1402._g1400 == _g1400.StdWString)
				MainFunctionCode += ConvertedArgumentsCode(indent, "std::wstring", "std::wstring_convert<std::codecvt_utf8<wchar_t>, wchar_t>");
			else if (Options._g1402._g1400 == _g1400.StdString)
				MainFunctionCode += "\r\n" + indent + "std::vector<std::string> args(argv + 1, argv + argc);";
			else if (Options._g1402._g1400 == _g1400.StdU8String)
				MainFunctionCode += "\r\n" + indent + "std::vector<std::u8string> args;"
					+ "\r\n" + indent + "for (int i = 1; i < argc; i++)"
					+ "\r\n" + indent + indent + "args.emplace_back(argv[i], argv[i] + std::char_traits<char>::length(argv[i]));";
			else if (Options._g1402._g1400 == _g1400.StdU16String)
				MainFunctionCode += ConvertedArgumentsCode(indent, "std::u16string", "std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>");
			else if (Options._g1402._g1400 == _g1400.StdU32String)
				MainFunctionCode += ConvertedArgumentsCode(indent, "std::u32string", "std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t>");
			
			MainFunctionCode += "\r\n" + indent + namespacePrefix + mainName + "(args);";
		}
		else
			MainFunctionCode += "\r\n" + indent + namespacePrefix + mainName + "();";
		MainFunctionCode += "\r\n" + "}";
		// The trailing newline is left off only when App.ElvaLin_g6 is set.
		if (!App.ElvaLin_g6)
			MainFunctionCode += "\r\n"; 
	}

	/// <summary>
	/// Emits a converter declaration, the args vector, and a loop calling converter.from_bytes on
	/// each argument; the loop body is indented twice.
	/// </summary>
	private static string ConvertedArgumentsCode(string indent, string stringType, string converterType)
	{
		string code = "\r\n" + indent + converterType + " converter;";
		code += "\r\n" + indent + "std::vector<" + stringType + "> args;";
		code += "\r\n" + indent + "for (int i = 1; i < argc; i++)";
		code += "\r\n" + indent + indent + "args.push_back(converter.from_bytes(argv[i]));";
		return code;
	}
}
