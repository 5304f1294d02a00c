/// <summary>
/// Exposes four string settings as static properties, each mapped to its own fixed key in
/// EmbeddedResources. A getter reads through GetValue and passes an empty string as the default,
/// and a setter hands the value straight to SetValue. Nothing is cached here, so every read goes
/// back to EmbeddedResources, and renaming a key would stop earlier stored values from being found.
/// </summary>
public static class CommandLineOptions
{
	private const string LAST_CONVERSION_FOLDER_KEY = "last_conversion_folder";
	public static string LastConversionFolder
	{
		get
		{
			return EmbeddedResources.GetValue(LAST_CONVERSION_FOLDER_KEY, "");
		}
		set
		{
			EmbeddedResources.SetValue(LAST_CONVERSION_FOLDER_KEY, value);
		}
	}
	private const string LAST_CPP_FILE_DIR_KEY = "last_cpp_file_dir";
	public static string LastCPlusFileDir
	{
		get
		{
			return EmbeddedResources.GetValue(LAST_CPP_FILE_DIR_KEY, "");
		}
		set
		{
			EmbeddedResources.SetValue(LAST_CPP_FILE_DIR_KEY, value);
		}
	}
	private const string LAST_HEADER_FILE_DIR_KEY = "last_header_file_dir";
	public static string LastHeaderFileDir
	{
		get
		{
			return EmbeddedResources.GetValue(LAST_HEADER_FILE_DIR_KEY, "");
		}
		set
		{
			EmbeddedResources.SetValue(LAST_HEADER_FILE_DIR_KEY, value);
		}
	}
	private const string LAST_ADD_INCLUDE_FOLDER_KEY = "last_add_include_folder";
	public static string LastAddIncludeFolder
	{
		get
		{
			return EmbeddedResources.GetValue(LAST_ADD_INCLUDE_FOLDER_KEY, "");
		}
		set
		{
			EmbeddedResources.SetValue(LAST_ADD_INCLUDE_FOLDER_KEY, value);
		}
	}
}
