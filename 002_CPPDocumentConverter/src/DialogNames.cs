// The names under which 002's option pages call the classes and members that they use.
global using MemberReplacementItem = MemberReplacement;
global using MessageUtility = MsgBox;
global using MemberReplacementList = MemberReplacements;
global using Shadow = ListViewColumnResizer;
global using LayoutManager = ListViewColumnResizer;
global using frmFFRreEditing = frmFreeFunctionReplacement;
global using MessageDialog = MsgBox;
global using Shared = Common;
global using ApplyCurrentTheme = WindowSettings;
global using LastPaths = RecentItemSearch;
global using File_Ops = Utils;
global using frmLicenseTerms = frmEUA;
global using RegistrationMessages = LicenseText;
global using lorriVik_URLs_and_Contact_Info = SupportInfo;
global using PathAndDirOps = Common;
global using CSharpHelperFunctions = ConverterHelpers.IdentifierHelper;
global using AppMessageBox = MsgBox;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class MemberReplacement
{
    /// <summary>
    /// Read-only views of the replacement's own fields; nothing here changes a MemberReplacement.
    /// </summary>
    public bool IncludeCommentedOutCall => IncludeCommentedOriginalStatement;
    public string ReplacementName => ReplacementMember;
    public string StaticMemberClass => StaticClass;
}

public sealed partial class FunctionReplacement
{
    /// <summary>
    /// Every property here forwards to a field of the same replacement, and several names share one
    /// field.
    /// </summary>
    public string NameOfFunctionToReplace => FunctionName;
    public string NameSpaceOfFunctionToReplace => Namespace;
    public int MinimumArguments => MinArgs;
    public int MaximumArguments => MaxArgs;
    /// <summary>
    /// ToInstanceMember and MakeReplacementMethodInArgumentAtIndex both read ConvertToInstance, so
    /// they always agree.
    /// </summary>
    public bool ToInstanceMember => ConvertToInstance;
    public bool MakeReplacementMethodInArgumentAtIndex => ConvertToInstance;
    /// <summary>
    /// This one reads ConvertToMethod, not ConvertToInstance.
    /// </summary>
    public bool ReplacementMethodIsInstanceMethodInFirstArgBecomesClassVariable => ConvertToMethod;
    public string NameOfReplacementMethodOrProperty => ReplacementMember;
    /// <summary>
    /// InstanceArgumentPosition and ArgIndexToUseAsInstance both return
    /// PositionOfArgBecomingInstance.
    /// </summary>
    public int InstanceArgumentPosition => PositionOfArgBecomingInstance;
    public int ArgIndexToUseAsInstance => PositionOfArgBecomingInstance;
    public string NameOfClassToInvokeStaticMemberUponIfReplacementIsStatic => StaticMemberClass;
}

public static partial class DorbevoUser
{
    /// <summary>
    /// The list comes from WelvaRex.FunctionReplacementsClone; edits reach the stored list only
    /// through SetFreeFunctionReplacements.
    /// </summary>
    public static List<FunctionReplacement> FreeFunctionReplacements => WelvaRex.FunctionReplacementsClone;
    public static void SetFreeFunctionReplacements(List<FunctionReplacement> value) => WelvaRex.SetFunctionReplacements(value);
    /// <summary>
    /// The include folders are read and written back as a whole list, the same way as the function
    /// replacements.
    /// </summary>
    public static List<string> IncludeDirectories => WelvaRex.IncludeFolders;
    public static void SetIncludeDirectories(List<string> value) => WelvaRex.SetIncludeFolders(value);
}

public static partial class RecentItemSearch
{
    /// <summary>
    /// Reads and writes LastTargetFolder directly, so a new value is seen at once by anything
    /// reading either name.
    /// </summary>
    public static string LastTargetPath { get => LastTargetFolder; set => LastTargetFolder = value; }
}

internal sealed partial class ListViewColumnResizer
{
    /// <summary>
    /// Both names run the same column resize; neither takes a rectangle or layout argument.
    /// </summary>
    public void UpdateRect() => ResizeColumns();
    public void UpdateLayout() => ResizeColumns();
}

internal static partial class Settings
{
    /// <summary>
    /// A form's saved size is restored through WindowSettings.RestoreSize and stored through
    /// WindowSettings.SaveSize.
    /// </summary>
    public static void ApplyWindowSettingsTo(Form form) => WindowSettings.RestoreSize(form);
    public static void StoreWindowSettings(Form form) => WindowSettings.SaveSize(form);
}

internal static partial class WindowSettings
{
    public static void ApplyThemeColors(Form form) => RestoreSize(form);
    public static void SaveWindowLocation(Form form) => SaveSize(form);
}

public static partial class WelvaRex
{
    public sealed partial class CustomStringReplacementItem
    {
        /// <summary>
        /// The item's Find, Replace and UseRegEx fields under the names that the option pages read.
        /// </summary>
        public string FindText => Find;
        public string ReplacementText => Replace;
        public bool Regex => UseRegEx;
    }

    /// <summary>
    /// The list is exposed read-only; ClearCustomStringReplacements followed by
    /// AddCustomStringReplacement for each item rebuilds it.
    /// </summary>
    public static IReadOnlyList<CustomStringReplacementItem> CustomStringReplacements => StringReplacements;
    public static void ClearCustomStringReplacements() => ClearStringReplacements();
    public static void AddCustomStringReplacement(CustomStringReplacementItem item) => Add(item);
    /// <summary>
    /// Type replacements map one type name to another, while member replacements map a type name to
    /// its list of MemberReplacement entries.
    /// </summary>
    internal static Dictionary<string, string> EditableTypeReplacements => TypeMemberReplacementsClone;
    internal static Dictionary<string, List<MemberReplacement>> EditableMemberReplacements => TypeReplacementsClone;
    /// <summary>
    /// Each dictionary is written back whole through its own setter.
    /// </summary>
    internal static void SaveTypeReplacements(Dictionary<string, string> value) => SetTypeMemberReplacements(value);
    internal static void SaveMemberReplacements(Dictionary<string, List<MemberReplacement>> value) => SetTypeReplacements(value);
}

internal static partial class StatementConversions
{
    /// <summary>
    /// The conversion reads the type and member replacements from the options store each time
    /// (ConversionData, TypeListConversions), so nothing is kept that needs refreshing after they change.
    /// </summary>
    public static void _g724()
    {
    }
}

internal static partial class TypeReplacer
{
    /// <summary>
    /// Both names go by ref to TypeListConversions.GetNativeTypes, so either may come back changed.
    /// </summary>
    public static void NormalizeTypeNames(ref string originalType, ref string replacementType) => TypeListConversions.GetNativeTypes(ref originalType, ref replacementType);
    /// <summary>
    /// Takes the type name and the index of its wildcard and forwards them to TypeReplacements.
    /// </summary>
    public static bool IsInvalidWildcard(string typeName, int wildcardIndex) => TypeReplacements.IsInvalidWildcard(typeName, wildcardIndex);
    /// <summary>
    /// Splits a generic type name into the text before and after its arguments plus the arguments
    /// themselves, all returned through out parameters.
    /// </summary>
    public static void ParseGenericType(string typeName, out string prefix, out string suffix, out string[] typeArguments) => TypeReplacements.ParseGenericType(typeName, out prefix, out suffix, out typeArguments);
}

internal static partial class StringUtils
{
    /// <summary>
    /// Forwards to IndexOfWord with the same start index and case choice.
    /// </summary>
    public static int FindIndex(string text, string word, int start, bool matchCase) => IndexOfWord(text, word, start, matchCase);
}

internal static partial class Common
{
    /// <summary>
    /// All three help names open the same help call with the anchor they are given.
    /// </summary>
    public static void GetHelp(string anchor) => ShowHelp(anchor);
    public static void OpenHelpPage(string anchor) => ShowHelp(anchor);
    public static void OpenHttpPage(string url) => OpenUrl(url);
    /// <summary>
    /// Forwards every argument to ShowFolderDialog, including the owner form.
    /// </summary>
    public static string GetDirectoryViaFolderBrowser(string description, string initialDirectory, bool allowNewFolder, Form owner) =>
        ShowFolderDialog(description, initialDirectory, allowNewFolder, owner);
}

namespace CPlusPlusToCSharpConverter
{
    public static partial class App
    {
        // The source and target languages by name, as the type replacement dialog names their generic formats.
        // Java has no properties: a static field that becomes an instance member has nothing to qualify it.
        internal static bool IsJavaConverter => DestinationIsJava;
        /// <summary>
        /// Renewal state and the earlier registration code, read from the values App already holds.
        /// </summary>
        internal static bool HasPreviousRegistration => IsRenewingRegistration;
        internal static string CurrentRegCode => PreviousRegCode;
        /// <summary>
        /// True only when the destination is C# or VB; every other destination gives false.
        /// </summary>
        internal static bool TargetSupportsProperties => DestinationIsCSharp || DestinationIsVB;
        // The diagnostics that the Diagnostic Options page turns on, and the files they are recorded in.
        internal static bool recordProcessByFileAndTime { get => CSharpToCPlusPlus.ConversionProcessRecorder.RecordConversionProcess; set => CSharpToCPlusPlus.ConversionProcessRecorder.RecordConversionProcess = value; }
        /// <summary>
        /// The setters write straight to ConversionProcessRecorder, and the two file paths are
        /// read-only.
        /// </summary>
        internal static bool recordLastLinesParsed { get => CSharpToCPlusPlus.ConversionProcessRecorder.RecordLastLinesParsed; set => CSharpToCPlusPlus.ConversionProcessRecorder.RecordLastLinesParsed = value; }
        internal static string destFileProcessFilePath => CSharpToCPlusPlus.ConversionProcessRecorder.ConversionProcessFilePath;
        internal static string sourceClippedLinesFilePath => CSharpToCPlusPlus.ConversionProcessRecorder.LastLinesFilePath;
        // The target families whose files the Additions and Omissions page words its examples for.
        internal static bool IsTargetCpp => DestinationIsCPlus;
        /// <summary>
        /// Reads the same flag as IsTargetCpp, so the two are always equal.
        /// </summary>
        internal static bool UsesDeclarationAndImplementationFiles => DestinationIsCPlus;
        internal static bool IsTargetJava => DestinationIsJava;
        internal static bool IsTargetCSharp => DestinationIsCSharp;
        /// <summary>
        /// Always false, since no destination is checked here.
        /// </summary>
        internal static bool IsTargetUsingDirectiveLanguage => false;
        internal static bool IsTargetVB => DestinationIsVB;
        /// <summary>
        /// True only for a Python destination.
        /// </summary>
        internal static bool IsTargetImportLanguage => DestinationIsPython;
    }
}

namespace Options
{
    /// <summary>
    /// The header file options under the names that the Header File Options page uses.
    /// </summary>
    internal static class Options_Renamed
    {
        /// <summary>
        /// Each header option reads and writes the matching field of Options.Current.
        /// </summary>
        public static bool PromptForLocationOfMissingHeaderFiles { get => Current.bMissingHeaderPromtForLocation; set => Current.bMissingHeaderPromtForLocation = value; }
        public static bool EmbedAllNonSystemHeaderFiles { get => Current.bEmbedAllNonSystemHeaderFiles; set => Current.bEmbedAllNonSystemHeaderFiles = value; }
        public static bool EmbedAllNonSystemHeaderFilesInQuotes { get => Current.bEmbedAllNonSystemHeaderFilesInQuotes; set => Current.bEmbedAllNonSystemHeaderFilesInQuotes = value; }
    }

    internal static partial class Instance
    {
        /// <summary>
        /// The token lists and the three texts added to the top of all files, of declaration files
        /// and of implementation files, each forward to the matching property of Options.Current.
        /// </summary>
        public static string OmitFromConversionTokens { get => Current.OmitFromConversionTokens; set => Current.OmitFromConversionTokens = value; }
        public static string CopyUnconvertedTokens { get => Current.CopyUnconvertedTokens; set => Current.CopyUnconvertedTokens = value; }
        public static string AddToTopOfFiles { get => Current.AddToTopOfFiles; set => Current.AddToTopOfFiles = value; }
        public static string AddToTopOfDeclarationFiles { get => Current.AddToTopOfDeclarationFiles; set => Current.AddToTopOfDeclarationFiles = value; }
        public static string AddToTopOfImplementationFiles { get => Current.AddToTopOfImplementationFiles; set => Current.AddToTopOfImplementationFiles = value; }
    }
}

internal static partial class Utils
{
    /// <summary>
    /// The path's text comes back through the out parameter from ReadAllText.
    /// </summary>
    public static void GetFileTailAndContentString(string path, out string text) => ReadAllText(path, out text);
}

/// <summary>
/// The words for the free edition in the free edition's message (MessageWithOpenSiteDialog).
/// </summary>
internal static class CtAppUpdater
{
    /// <summary>
    /// Fixed texts; the purchase text adds App.ProductName after "Premium Edition of ".
    /// </summary>
    public static string GetText() => "Free Edition";
    public static string GetPurchaseText() => "Purchase the Premium Edition of " + App.ProductName;
}

public static partial class SupportInfo
{
    /// <summary>
    /// Returns the value of OrderUrl unchanged.
    /// </summary>
    public static string lorriVik_OrderUrl => OrderUrl;
}

namespace ConverterHelpers
{
    // The System Headers page calls the include list under IdentifierHelper, part 003's name of this class.
    internal static partial class IdentifierHelper
    {
        /// <summary>
        /// The standard include list and the standard-include check come from IncludeProcessing,
        /// while the exception check goes to WelvaRex.
        /// </summary>
        public static IReadOnlyList<string> StandardIncludes => IncludeProcessing.StandardIncludes;
        public static bool IsSystemHeaderException(string headerName) => WelvaRex.IsSystemHeaderException(headerName);
        public static bool IsStandardInclude(string headerName) => IncludeProcessing.IsStandardInclude(headerName);
        /// <summary>
        /// Forwards to IsValidIdentifier with the text unchanged.
        /// </summary>
        public static bool IsValidName(string text) => IsValidIdentifier(text);
    }
}
