/*
 * Supplies the Python source text of small helper classes that converted code may rely on (a
 * Disposable base, RefObject and OutObject wrappers, and TryParseHelper), and a registry that
 * tracks which of them a conversion used. The registry's static constructor fills a dictionary
 * keyed by ID, and converter code marks entries used through AddId. AppendUsedHelpersToThePython
 * appends the used texts to the output and clears their flags. SaveUsedHelpers writes each used
 * text to its own file but leaves the flags set, so ResetUsedFlags must follow before the next
 * conversion. The MainFunction entry carries no text of its own; GenerateMainFunction builds that
 * text and sets its file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CSharpToPython.CodeConverter.Util;

namespace CSharpToPython.CodeConverter.CSharpToPython.MemberConversion;

static class HelperClassesCSharpToPython
{
	/// <summary>
	/// Only this helper has a fixed file name; the registry builds the other file names from the
	/// class name plus the Python extension.
	/// </summary>
	public static String DisposableInterfaceFileName { get { return "disposable_interface" + App._PythonFileExtension; } }

	public static String DisposableInterfaceClassName { get { return "Disposable"; } }

	/// <summary>
	/// The Python is built with literal four-space indentation and "\r\n" line ends, not from the
	/// indentation or line-ending options.
	/// </summary>
	public static String DisposableInterfaceClassText
	{
		get
		{
			return "class " + DisposableInterfaceClassName + ":\r\n" +
				"    def dispose(self):\r\n" +
				"        pass";
		}
	}

	public static String RefObjectClassName { get { return "RefObject"; } }

	/// <summary>
	/// RefObject and OutObject share the field name "arg_value", and the TryParseHelper text
	/// hard-codes result.arg_value, so renaming either property breaks that text.
	/// </summary>
	public static String RefArgValueFieldName { get { return "arg_value"; } }

	public static String RefObjectText
	{
		get
		{
			return "# ----------------------------------------------------------------------------------------\r\n" +
				"#\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Contoso Ltd.\r\n" +
				"#\tThis class can be used by anyone provided that the copyright notice remains intact.\r\n" +
				"#\r\n" +
				"#\tThis class is used to replicate the ability to have 'ref' parameters in Python.\r\n" +
				"# ----------------------------------------------------------------------------------------\r\n" +
				"class " + RefObjectClassName + ":\r\n" +
				"    def __init__(self, ref_arg):\r\n" +
				"        self." + RefArgValueFieldName + " = ref_arg";
		}
	}

	public static String OutArgValueFieldName { get { return "arg_value"; } }

	public static String OutObjectClassName { get { return "OutObject"; } }

	/// <summary>
	/// OutObject starts with arg_value = None, so a failed TryParseHelper call leaves it None.
	/// </summary>
	public static String OutObjectText
	{
		get
		{
			return "# ----------------------------------------------------------------------------------------\r\n" +
				"#\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Contoso Ltd.\r\n" +
				"#\tThis class can be used by anyone provided that the copyright notice remains intact.\r\n" +
				"#\r\n" +
				"#\tThis class is used to replicate the ability to have 'out' parameters in Python.\r\n" +
				"# ----------------------------------------------------------------------------------------\r\n" +
				"class " + OutObjectClassName + ":\r\n" +
				"    def __init__(self):\r\n" +
				"        self." + OutArgValueFieldName + " = None";
		}
	}

	public static String TryParseHelperClassName { get { return "TryParseHelper"; } }

	/// <summary>
	/// Each try_parse_* stores the parsed value in result.arg_value and returns True, or returns
	/// False on any exception without touching result. The bool version accepts only "true" or
	/// "false" after stripping and lowercasing: " True " gives True, while "1" raises KeyError and
	/// gives False.
	/// </summary>
	public static String TryParseHelperText
	{
		get
		{
			return "# ----------------------------------------------------------------------------------------\r\n" +
				"#\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Contoso Ltd.\r\n" +
				"#\tThis class can be used by anyone provided that the copyright notice remains intact.\r\n" +
				"#\r\n" +
				"#\tThis class is used to convert some of the .NET TryParse methods to Python.\r\n" +
				"# ----------------------------------------------------------------------------------------\r\n" +
				"class " + TryParseHelperClassName + ":\r\n" +
				"    @staticmethod\r\n" +
				"    def try_parse_int(s, result):\r\n" +
				"        try:\r\n" +
				"            result.arg_value = int(s)\r\n" +
				"            return True\r\n" +
				"        except:\r\n" +
				"            return False\r\n" +
				"\r\n" +
				"    @staticmethod\r\n" +
				"    def try_parse_float(s, result):\r\n" +
				"        try:\r\n" +
				"            result.arg_value = float(s)\r\n" +
				"            return True\r\n" +
				"        except:\r\n" +
				"            return False\r\n" +
				"\r\n" +
				"    @staticmethod\r\n" +
				"    def try_parse_bool(s, result):\r\n" +
				"        try:\r\n" +
				"            result.arg_value = {'true': True, 'false': False}[s.strip().lower()]\r\n" +
				"            return True\r\n" +
				"        except:\r\n" +
				"            return False";
		}
	}
}//end static class HelperClassesCSharpToPython

#region Private Helper Classes

static class HelperClassRegistry
{
	/// <summary>
	/// This static state is shared by every conversion in the process and lasts across them.
	/// </summary>
	static readonly Dictionary<ID, HelperClassInfo> _HelperClasses = new Dictionary<ID, HelperClassInfo>();
	static String _MainClassName;
	/// <summary>
	/// Holds the generated main function text, because the MainFunction entry is registered with
	/// empty text.
	/// </summary>
	static String MainFunctionText;

	static HelperClassRegistry()
	{
		AddAndConfigureHelperClasses();
	}

	/// <summary>
	/// Clear comes first because Dictionary.Add throws ArgumentException on a duplicate key, so a
	/// second call would otherwise fail.
	/// </summary>
	static void AddAndConfigureHelperClasses()
	{
		_HelperClasses.Clear();
		_HelperClasses.Add(ID.RefObject, new HelperClassInfo(HelperClassesCSharpToPython.RefObjectClassName, HelperClassesCSharpToPython.RefObjectClassName  +  App._PythonFileExtension, HelperClassesCSharpToPython.RefObjectText));
		_HelperClasses.Add(ID.OutObject, new HelperClassInfo(HelperClassesCSharpToPython.OutObjectClassName, HelperClassesCSharpToPython.OutObjectClassName  +  App._PythonFileExtension, HelperClassesCSharpToPython.OutObjectText));
		_HelperClasses.Add(ID.TryParseHelper, new HelperClassInfo(HelperClassesCSharpToPython.TryParseHelperClassName, HelperClassesCSharpToPython.TryParseHelperClassName  +  App._PythonFileExtension, HelperClassesCSharpToPython.TryParseHelperText));
		_HelperClasses.Add(ID.DisposableInterface, new HelperClassInfo(HelperClassesCSharpToPython.DisposableInterfaceClassName, HelperClassesCSharpToPython.DisposableInterfaceFileName, HelperClassesCSharpToPython.DisposableInterfaceClassText));
		// The empty name keeps MarkUsed from printing anything on the command line;
		// GenerateMainFunction supplies the real file name later.
		_HelperClasses.Add(ID.MainFunction, new HelperClassInfo("", "", ""));
	}

	/// <summary>
	/// Unknown IDs are ignored. Marking an entry twice is harmless, but on the command line it
	/// prints the name again.
	/// </summary>
	public static void AddId(ID p_ID)
	{
		if (_HelperClasses.ContainsKey(p_ID)) _HelperClasses[p_ID].MarkUsed();
	}

	public static Boolean HasId(ID p_ID)
	{
		return (_HelperClasses.ContainsKey(p_ID) && _HelperClasses[p_ID].IsUsed);
	}

	public static void ResetUsedFlags()
	{
		foreach (ID id in _HelperClasses.Keys)
			_HelperClasses[id].ResetUsed();
	}

	public static void ChangeFileName(ID p_ID, String p_FileName)
	{
		if (_HelperClasses.ContainsKey(p_ID)) _HelperClasses[p_ID].ChangeFileName(p_FileName);
	}

	/// <summary>
	/// For each used entry, appends a blank line, a marker comment, a blank line and the text, then
	/// clears the flag, so a second call appends nothing. Only the value objects change during the
	/// loop, not the dictionary, so enumerating Keys stays valid.
	/// </summary>
	public static void AppendUsedHelpersToThePython(ref String sb_PYTHON)
	{
		foreach (ID id in _HelperClasses.Keys)
			if (_HelperClasses[id].IsUsed)
			{
				String sTextEnd;
				if (id == ID.MainFunction)
					sTextEnd = "\r\n\r\n# Main function added by " + App.ProductName + ":";
				else
					sTextEnd = "\r\n\r\n# Helper class added by " + App.ProductName + ":";
				
				// MainFunction takes its text from MainFunctionText; every other entry uses the
				// ClassText stored in its HelperClassInfo.
				if (id == ID.MainFunction)
					sTextEnd = sTextEnd + "\r\n\r\n" + MainFunctionText;
				else
					sTextEnd = sTextEnd + "\r\n\r\n" + _HelperClasses[id].ClassText;

				sb_PYTHON = sb_PYTHON + sTextEnd;

				_HelperClasses[id].ResetUsed();
			}
	}

	/// <summary>
	/// The argument is treated as a target folder. Only the separator kind found first is trimmed
	/// from the end: for example, "C:\out\" becomes "C:\out". A null argument throws on Contains.
	/// </summary>
	public static void SaveUsedHelpers(String p_SourceFileName)
	{
		if (p_SourceFileName.Contains('\\')) p_SourceFileName = p_SourceFileName.TrimEnd('\\');
		else if (p_SourceFileName.Contains('/')) p_SourceFileName = p_SourceFileName.TrimEnd('/');
		
		foreach (ID id in _HelperClasses.Keys)
			if (_HelperClasses[id].IsUsed)
			{
				String outFile = p_SourceFileName + Path.DirectorySeparatorChar + _HelperClasses[id].FileName;

				String outText;
				if (id == ID.MainFunction)
					outText = MainFunctionText + "\r\n";
				else
					outText = _HelperClasses[id].ClassText + "\r\n";

				// Existing files at outFile are passed to FileIO.WriteToFile; the BOM is emitted
				// only if FileIO.UseUtf8Bom is set.
				FileIO.WriteToFile(outFile, outText, new UTF8Encoding(FileIO.UseUtf8Bom));
			}
	}

	/// <summary>
	/// True if at least one entry is still flagged.
	/// </summary>
	public static Boolean HasUsedHelpers
	{
		get
		{
			foreach (ID id in _HelperClasses.Keys)
				if (_HelperClasses[id].IsUsed) return true;
			
			return false;
		}
	}

	#region Auto generated Main function text

	/// <summary>
	/// For example, if the mapping's prefix is "Program" and numParams is 1, the text becomes "def
	/// main():", then INDENT + "Program.Main([])", a blank line, then the if __name__ ==
	/// "__main__": guard calling main(). Calling this also marks MainFunction used and names its
	/// file "&lt;class&gt;_main" plus the Python extension.
	/// </summary>
	public static void GenerateMainFunction(int numParams)
	{
		MainFunctionText="";

		_MainClassName = Converter._Mapping.GetMainClassName();
		// The "snippet" fallback applies only on the command line; in the GUI an empty class name
		// yields a file named "_main" plus the extension.
		if (App._IsRunningFromCommandLine && _MainClassName.Length == 0) _MainClassName = "snippet";

		AddId(ID.MainFunction);

		ChangeFileName(ID.MainFunction, _MainClassName.ToLower() + "_main" + App._PythonFileExtension);

		string prefix = Converter._Mapping.MainFunctionPrefix;
		// A dot is added only when a prefix exists, so an empty prefix produces a bare Main()
		// call.
		if (prefix.Length > 0)
			prefix += ".";
		
		MainFunctionText += "def main():";

		// Any nonzero parameter count passes an empty list for the args parameter.
		if (numParams == 0)
			MainFunctionText += "\r\n" + FileProcessorPY.INDENT + prefix + "Main()";
		else
			MainFunctionText += "\r\n" + FileProcessorPY.INDENT + prefix + "Main([])";

		MainFunctionText+="\r\n";
		MainFunctionText+="\r\nif __name__ == \"__main__\":";
		MainFunctionText+="\r\n" + FileProcessorPY.INDENT + "main()";
		// Only GUI runs get the extra trailing line break.
		if (!App._IsRunningFromCommandLine) MainFunctionText+="\r\n";
	}
	#endregion

	/// <summary>
	/// Holds a helper's name, its output file name (which can be changed) and its text, plus the
	/// used flag that only MarkUsed and ResetUsed can change.
	/// </summary>
	private class HelperClassInfo
	{
		#region Private member declarations.

		readonly String _Name;
		readonly String _ClassText;

		#endregion Private member declarations.

		#region Constructors

		public HelperClassInfo(String p_Name, String p_FileName, String p_ClassText)
		{
			_Name = p_Name;
			FileName = p_FileName;
			_ClassText = p_ClassText;
		}

		#endregion Constructors

		#region Public methods

		/// <summary>
		/// On the command line, prints the helper name each time it is marked, unless the name is
		/// empty.
		/// </summary>
		public void MarkUsed()
		{
			IsUsed = true;
			if (App._IsRunningFromCommandLine && (_Name.Length > 0))
				ConsoleOut.WriteLine(_Name);
		}

		public void ResetUsed()
		{
			IsUsed = false;
		}

		public void ChangeFileName(String p_FileName)
		{
			FileName = p_FileName;
		}

		#endregion Public methods

		#region Public properties

		public String FileName { get; private set; }
		public Boolean IsUsed { get; private set; }
		public String ClassText { get { return _ClassText; } }

		#endregion Public properties
	}

}//end static class HelperClassRegistry
#endregion Private Helper Classes
