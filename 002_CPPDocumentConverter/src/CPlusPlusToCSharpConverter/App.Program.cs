using System;

namespace CPlusPlusToCSharpConverter
{
    /// <summary>
    /// The members that the main window and its helpers call, under their names, derived from the
    /// conversion flags and the licence code in App.cs.
    /// </summary>
    public static partial class App
    {
        private const string FreeEditionKey = "free_edition";

        public static readonly bool UseConverterTabNames = false;
        public static readonly bool QuickFolderConvert = false;
        public static readonly bool HideProjectMenus = !InvolvesCSharp && !InvolvesVB;
        public static readonly bool SupportsSolutions = false;
        public static readonly bool SupportsSolutionsInTrial = false;
        public static readonly bool SupportsProjects = false;
        public static readonly bool SupportsProjectsInTrial = false;

        public static bool IsCplusToCSharp => ConvertToCSharp;
        public static bool IsCplusToJava => ConvertToJava;
        public static bool IsCplusToPython => ConvertToPython;
        public static bool IsCSharpToCplus => ConvertCSharpToCPlus;
        public static bool IsCSharpToJava => ConvertCSharpToJava;
        public static bool IsCSharpToPython => ConvertCSharpToPython;
        public static bool IsInstantCSharp => ConvertVBtoCSharp;
        public static bool IsInstantVB => ConvertCSharpToVB;
        public static bool IsJavaToCplus => ConvertJavaToCPlus;
        public static bool IsJavaToCSharp => ConvertJavaToCSharp;
        public static bool IsJavaToPython => ConvertJavaToPython;

        public static string SourceLanguage => SourceAbbreviation;
        public static string TargetLanguage => DestinationAbbreviation;
        public static ProgrammingLanguage TargetSyntax => DestinationProgrammingLanguage;
        public static string ProjectExtension => DestinationProjectFileExtension;

        // The languages that the White Space Formatting Options page keeps its tabs for, as part
        // 001's copy of the page checks them: pointers for a C++ target, LINQ for a C# or VB source.
        public static bool TargetIsCStyle => DestinationIsCPlus;
        public static bool TargetUsesFixedLineEndings => DestinationIsPython;
        public static bool SourceIsCStyle => SourceIsCSharp;
        public static bool SourceIsVBStyle => SourceIsVB;

        public static string DataFolder => GlobalSettingsFolder;
        public static string DataFolderPath => GlobalSettingsFolder;
        public static string SettingsPath => GlobalSettingsFolder;

        public static bool IsEvaluation => IsEvaluationMode;
        public static DateTime LicenseExpiry => LicenseAllowedUntilDate;
        public static bool NewBuildAvailable => SupportInfo.LatestBuildDate > CurrentVersionDate;
        public static bool ShowNewBuildButton => NewBuildAvailable;

        public static bool IsFreeEdition => SettingsStorage.GetBoolForKey(FreeEditionKey, false);

        public static void SetFreeEdition(bool value)
        {
            SettingsStorage.SaveBoolForKey(FreeEditionKey, value);
        }

        public static bool CancelRequested => WantsToStop;

        /// <summary>
        /// Asks the running conversion to stop, with the last lines it parsed recorded when Diagnostic
        /// Options asks for them; it is hung when it is still running a second later.
        /// </summary>
        public static void CancelConversion(out bool isHung)
        {
            SetWantsToStop();
            CSharpToCPlusPlus.ConversionProcessRecorder.WriteLastLines();
            DateTime start = DateTime.Now;
            while (Common.IsBusy && (DateTime.Now - start).TotalSeconds < 1)
            {
                System.Windows.Forms.Application.DoEvents();
            }
            isHung = Common.IsBusy;
        }

        public static void OnExit()
        {
            SetWantsToStop();
        }

        /// <summary>
        /// Gives the running framework's version when it is older than 4.8, else "".
        /// </summary>
        public static void CheckFramework(out string version)
        {
            version = Environment.Version < new Version(4, 0, 30319, 42000) ? Environment.Version.ToString() : "";
        }
    }
}

namespace CPlusPlusToCSharpConverter
{
    public static partial class App
    {
        public static string ProductTitle => ProductName;
        public static string OrderNumber => LicenseeCompany;
        public static string RegistrationCode => IsLicenced ? LicenseeData : "";
        public static string RenewalDueText => LicenseAllowedUntilMessage;
        public static string BuildDateText => "Build date: " + CurrentVersionDate.ToLongDateString();

        internal static void ClearWantsToStop()
        {
            wantsToStop = false;
        }
    }

    /// <summary>
    /// Readies each conversion: a stop asked for by an earlier one no longer applies, and the
    /// processing that an earlier one recorded is deleted.
    /// </summary>
    internal static class ConversionCallManager
    {
        public static void PrepareForConversion()
        {
            App.ClearWantsToStop();
            CSharpToCPlusPlus.ConversionProcessRecorder.DeleteConversionProcessFile();
        }
    }
}

internal static class LicenseInfo
{
    public static bool HideRenewalDate => !App.IsLicenced;
}
