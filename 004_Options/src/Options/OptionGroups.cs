// The base form and help that the miscellaneous options dialog uses, under the names it calls them.
global using VSForm = DorbevoCopyrightForm;

namespace ConversionGUI.Design { }

namespace CSharpToPython
{
	/// <summary>
	/// Opens a help topic through Common.ShowHelp, the same call that HelpLauncher makes.
	/// </summary>
	internal static class Help
	{
		public static void ShowDialog(string topic) => Common.ShowHelp(topic);
	}
}

namespace CSharpToPython.Options
{
	/// <summary>
	/// The option groups that the miscellaneous options dialog reads, under the names of the
	/// option classes that store them.
	/// </summary>
	internal static class General
	{
		/// <summary>
		/// Each member forwards to the root Options classes. global:: is needed because inside
		/// CSharpToPython.Options the name Options would resolve to this namespace and General to
		/// this class.
		/// </summary>
		public static bool UseSlashN { get => global::Options.Formatting.UnixLineEndings; set => global::Options.Formatting.UnixLineEndings = value; }
		/// <summary>
		/// Stored through Formatting.IndentLength, so it sits under the tab_size key with 4 as the
		/// default.
		/// </summary>
		public static int NumberOfSpaces { get => global::Options.Formatting.IndentLength; set => global::Options.Formatting.IndentLength = value; }
		/// <summary>
		/// Its default follows App.TargetIsPython until the key is written.
		/// </summary>
		public static bool UseTabs { get => global::Options.Formatting.UseTabs; set => global::Options.Formatting.UseTabs = value; }
		public static bool CopyNonCodeFiles { get => global::Options.General.CopyNonCodeFilesInFolderConversions; set => global::Options.General.CopyNonCodeFilesInFolderConversions = value; }
	}

	internal static class Output
	{
		/// <summary>
		/// Both members forward to RegionConversionOption under longer names.
		/// </summary>
		public static Region Regions { get => RegionConversionOption.ConvertRegionTo; set => RegionConversionOption.ConvertRegionTo = value; }
		public static bool GenerateMainFunction { get => RegionConversionOption.GenerateMainFunctionCallingOriginalMainMethod; set => RegionConversionOption.GenerateMainFunctionCallingOriginalMainMethod = value; }
	}

	internal static class Python
	{
		/// <summary>
		/// Each member forwards to the PythonSpecificCode member of the same meaning whose name
		/// ends in '_'.
		/// </summary>
		public static bool IncludeTypeHints { get => PythonSpecificCode.IncludeTypeHints_; set => PythonSpecificCode.IncludeTypeHints_ = value; }
		public static bool LimitToOuter { get => PythonSpecificCode.LimitOptionalTypeHintsToOuterLevel_; set => PythonSpecificCode.LimitOptionalTypeHintsToOuterLevel_ = value; }
		public static bool UseWalrusOperator { get => PythonSpecificCode.UseWalrusOperator_; set => PythonSpecificCode.UseWalrusOperator_ = value; }
		public static bool UseMatchCase { get => PythonSpecificCode.UseMatchCase_; set => PythonSpecificCode.UseMatchCase_ = value; }
	}

	internal static class Projects
	{
		/// <summary>
		/// Forwards to AssemblyOptions under the same name.
		/// </summary>
		public static bool BypassAssemblyResolutionDialogs { get => AssemblyOptions.BypassAssemblyResolutionDialogs; set => AssemblyOptions.BypassAssemblyResolutionDialogs = value; }
	}
}
