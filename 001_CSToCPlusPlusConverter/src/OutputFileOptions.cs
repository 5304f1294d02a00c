/*
 * Holds the C++ output layout chosen in the UI as two flags set from three option strings, and
 * uses them to combine header and source text into one result.
 */
namespace CSharpToCPlusPlus;
public static class OutputFileOptions
{
	public const string HeaderFilesOnlySetting = "output_header_files_only";
	public const string HeaderFilesOnlyOption = "Traditional: header files only";
	public const string HeaderAndCppFilesOption = "Traditional: .h and .cpp files";
	public const string ModuleInterfaceUnitsSetting = "output_module_interface_units";
	public const string ModulesOption = "Modern: modules";

	public static void SetHeaderFilesOnly(bool value)
	{
			HeaderFilesOnly = value;
	}
	public static void SetModuleInterfaceUnits(bool value)
	{
			ModuleInterfaceUnits = value;
	}
	public static bool UseModules
	{
		get => ModuleInterfaceUnits;
    }
	public static bool SingleFileOutput
	{
		get => HeaderFilesOnly || ModuleInterfaceUnits;
    }

	/// <summary>
	/// Both flags are cleared first, so any other text, such as HeaderAndCppFilesOption, selects
	/// separate .h and .cpp output; the result is saved and the UI refreshed.
	/// </summary>
	public static void ApplyOutputOption(string text)
	{
		SetHeaderFilesOnly(false);
		SetModuleInterfaceUnits(false);
		if (text == HeaderFilesOnlyOption)
		{
			SetHeaderFilesOnly(true);
		}
		else if (text == ModulesOption)
		{
			SetModuleInterfaceUnits(true);
		}

		UserSettings.Save(HeaderFilesOnlySetting, HeaderFilesOnly);
		UserSettings.Save(ModuleInterfaceUnitsSetting, ModuleInterfaceUnits);

		UI.RefreshOptions();
	}

	public static string CombineOutput(string header, string cpp)
	{
		// Returns only the header for single-file output or a blank cpp; otherwise joins both
		// under labeled CRLF-separated sections.
		return SingleFileOutput || cpp.Trim().Length == 0 ? header : "// .h file code:\r\n\r\n" + header + "\r\n\r\n// .cpp file code:\r\n\r\n" + cpp;
	}

    public static bool HeaderFilesOnly { get; private set; } = true;
    public static bool ModuleInterfaceUnits { get; private set; } = false;
}
