using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal static partial class MsgBox
{
    public static void Show(Form owner, string message) => Show(owner, message, MessageBoxButtons.OK, MessageBoxIcon.Information);
    public static void Show(string message) => Information(message);
    public static void ShowMessage(Form owner, string message) => Show(owner, message, MessageBoxButtons.OK, MessageBoxIcon.Information);
    public static void ShowInfo(Form owner, string message) => ShowInformation(owner, message);
    public static void ShowInfo(string message) => Information(message);
    public static void WarningBox(string message) => Warning(message);
    public static bool Confirm(Form owner, string question) => Confirm(owner, question, true);
}

internal static partial class Common
{
    public static void ShowHelpTopic(string anchor) => ShowHelp(anchor);
    public static void HelpButtonProcess(string anchor) => ShowHelp(anchor);
    public static void ShowTopic(string anchor) => ShowHelp(anchor);
    public static void Show(string anchor) => ShowHelp(anchor);
    public static string SelectFolder(string description, string initialDirectory, bool bAllowMakeNewFolder, Form owner) =>
        ShowFolderDialog(description, initialDirectory, bAllowMakeNewFolder, owner);
}

internal static partial class WindowSettings
{
    public static void SaveSettings(Form form) => SaveSize(form);
}

public static partial class WelvaRex
{
    public static bool GetBoolean(string key, bool defaultValue) => GetBool(key, defaultValue);
    public static void SetBoolean(string key, bool value) => SetBool(key, value);
    public static void SetValue(string key, bool value) => SetBool(key, value);
    public static void RemoveSetting(string key) => DeleteFromSimpleOptions(key);
    public static Color GetColor(SnippetColorItem item) => GetSnippetColor(item);
    public static Color GetDefaultColor(SnippetColorItem item) => GetDefaultSnippetColor(item);
    public static void SetColor(SnippetColorItem item, Color color) => SetSnippetColor(item, color);
    public static void ResetColor(SnippetColorItem item) => SetSnippetColorDefault(item);
    /// <summary>
    /// The getter returns a new list each time, so editing that list changes nothing stored; assign
    /// the edited list back to keep it.
    /// </summary>
    public static List<string> IncludeFolders { get => IncludeSearchPaths.ToList(); set => SetIncludeFolders(value); }
}

/// <summary>
/// File Encoding Options: the code page of source files with no byte order mark (each converted
/// file is written in its source's encoding), and the UTF-8 byte order mark (FileHelper's).
/// </summary>
internal static partial class Settings
{
    /// <summary>
    /// Both forward to FileHelper's static values, so this dialog and FileHelper read and write the
    /// same setting.
    /// </summary>
    public static int FileEncodingCodePage { get => FileHelper.InputFileEncodingDefault; set => FileHelper.InputFileEncodingDefault = value; }
    public static bool IncludeByteOrderMark { get => FileHelper.IncludeUTF8BOM; set => FileHelper.IncludeUTF8BOM = value; }
}

public static partial class SupportInfo
{
    public static string UpdateUrl => DownloadUrl;
    public static string RenewalUrl => OrderUrl;
    public static string PurchaseUrl => OrderUrl;
    public static string FreeEditionDownloadUrl => DownloadUrl;
}

/// <summary>
/// The messages of the registration dialog.
/// </summary>
internal static class LicenseText
{
    public static string InvalidRegCode() => "The registration code is not valid";
    public static string ContactSupport() => "Contact support";
}

namespace ConverterHelpers
{
    internal static partial class IdentifierHelper
    {
        /// <summary>
        /// Letters, digits and underscores, not starting with a digit.
        /// </summary>
        public static bool IsValidIdentifier(string text) =>
            text.Length > 0 && !char.IsDigit(text[0]) && text.All(c => char.IsLetterOrDigit(c) || c == '_');

    }
}

internal static partial class Keywords
{
    /// <summary>
    /// Filled once, by reflection, from the values (not the names) of every public string field of
    /// Keywords, constants included. Duplicate values collapse, and lookups are case-sensitive.
    /// </summary>
    private static readonly HashSet<string> all = new HashSet<string>(
        typeof(Keywords).GetFields().Where(field => field.FieldType == typeof(string)).Select(field => (string)field.GetValue(null)));

    public static bool IsKeyword(string name) => all.Contains(name);
}

internal partial class frmEUA
{
    public bool Accepted => AcceptedAgreement;
}

namespace Options
{
    internal static partial class KeywordRenaming
    {
        public static string Tag { get => RenamingToken; set => RenamingToken = value; }

        /// <summary>
        /// A tag is an identifier, and differs from the conflict renaming tag.
        /// </summary>
        public static bool IsValidTag(string tag, string conflictTag, out bool duplicateTag)
        {
            // The duplicate check is exact and case-sensitive and runs first, so a duplicate tag
            // is reported as such and is never tested as an identifier.
            duplicateTag = tag == conflictTag;
            return !duplicateTag && ConverterHelpers.IdentifierHelper.IsValidIdentifier(tag);
        }
    }

    internal static partial class General
    {
        public static bool IsValidConflictRenamingTag(string tag) => ConverterOptions.IsValidToken(tag);
    }
}

public sealed partial class FunctionReplacement
{
    public string FunctionNamespace => Namespace;
    public bool IsInstance => ConvertToInstance;
    public bool IsMethod => ConvertToMethod;
    public string ReplacementName => ReplacementMember;
}

public static partial class WelvaRex
{
    public static void SetFreeFunctionReplacements(List<FunctionReplacement> value) => SetFunctionReplacements(value);
}

public sealed partial class MemberReplacement
{
    /// <summary>
    /// The kind of the original member, in the words of the member replacement dialog.
    /// </summary>
    public string MemberTypeName => OriginalConstructor ? "Constructor" : (OriginalInstance ? "Instance " : "Static ") + (OriginalMethod ? "method" : "field/property");
    public bool OriginalIsInstance => OriginalInstance;
    public bool OriginalIsMethod => OriginalMethod;
    public bool OriginalIsConstructor => OriginalConstructor;
    public bool ReplacementIsInstance => IsInstance;
    public bool ReplacementIsMethod => IsMethod;
    public bool ReplacementIsConstructor => IsConstructor;
    public int ArgumentBecomingInstance => PositionOfArgBecomingInstance;
    public string NewArgumentOrdering => Arguments;
}

/// <summary>
/// The type replacements of the options store (original type to replacement type).
/// </summary>
public static partial class TypeReplacements
{
    /// <summary>
    /// A '?' stands only for a whole type argument: between '&lt;' or ',' (or "(Of ") and ',' or '&gt;' (or ')').
    /// </summary>
    public static bool IsInvalidWildcard(string typeName, int wildcardIndex)
    {
        // Checks the '?' at wildcardIndex and every later one, and ignores spaces beside each. A
        // wildcardIndex of -1 returns false without any check. "Dictionary<?, List<?>>" passes.
        // "int?" and "List<?[]>" are invalid because the text beside a '?' is not a bracket or a
        // comma.
        for (int i = wildcardIndex; i > -1; i = typeName.IndexOf('?', i + 1))
        {
            string before = typeName.Substring(0, i).TrimEnd();
            string after = typeName.Substring(i + 1).TrimStart();
            if (!(before.EndsWith("<") || before.EndsWith(",") || before.EndsWith("(Of")) || !(after.StartsWith(">") || after.StartsWith(",") || after.StartsWith(")")))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Splits "Prefix&lt;A, B&lt;C&gt;&gt;Suffix" (or "Prefix(Of A, B)Suffix") into its parts; the arguments are null for a type that is not generic.
    /// </summary>
    public static void ParseGenericType(string typeName, out string prefix, out string suffix, out string[] typeArguments)
    {
        // "(Of " anywhere in the name selects the VB form, and then '<' is not looked for. Both
        // bracket kinds share one depth count, and only a closer at depth 0 ends the list.
        // "Dictionary<string, List<int>>[]" gives prefix "Dictionary", arguments "string" and
        // "List<int>", and suffix "[]". "List(Of Integer)" gives "List", "Integer" and "". An
        // unclosed "List<int" keeps the whole name as prefix with null arguments, as if not
        // generic. "List<>" gives one empty argument.
        bool vb = typeName.Contains("(Of ");
        int open = vb ? typeName.IndexOf("(Of ") : typeName.IndexOf('<');
        prefix = typeName;
        suffix = "";
        typeArguments = null;
        if (open < 0)
            return;
        var arguments = new List<string>();
        int depth = 0, start = open + (vb ? 4 : 1);
        for (int i = start; i < typeName.Length; i++)
        {
            char c = typeName[i];
            if (c == '<' || c == '(')
                depth++;
            else if ((c == '>' || c == ')') && depth > 0)
                depth--;
            else if (c == ',' && depth == 0)
            {
                arguments.Add(typeName.Substring(start, i - start).Trim());
                start = i + 1;
            }
            else if (c == '>' || c == ')')
            {
                arguments.Add(typeName.Substring(start, i - start).Trim());
                prefix = typeName.Substring(0, open);
                suffix = typeName.Substring(i + 1);
                typeArguments = arguments.ToArray();
                return;
            }
        }
    }
}

/// <summary>
/// The member replacements of each replaced type in the options store.
/// </summary>
public static partial class MemberReplacements
{
    /// <summary>
    /// A match needs the same name (ordinal, case-sensitive), all three original flags and the same
    /// argument count. A type with no entry gives false.
    /// </summary>
    public static bool ReplacementExists(Dictionary<string, List<MemberReplacement>> replacements, string typeName, string memberName, bool isInstance, bool isMethod, bool isConstructor, int numberOfArguments) =>
        replacements.TryGetValue(typeName, out List<MemberReplacement> members) && members.Any(member => member.OriginalName == memberName &&
            member.OriginalInstance == isInstance && member.OriginalMethod == isMethod && member.OriginalConstructor == isConstructor && member.OriginalArgumentCount == numberOfArguments);
}

public static partial class Messages
{
    public static void Show(Form owner, string message) => MsgBox.Show(owner, message);
}

internal sealed partial class CodeSearcher
{
    public void ShowFind(SearchTarget target) => ShowFindDialog(target);
}

/// <summary>
/// Where a changed conversion result comes from.
/// </summary>
internal enum ResultLocationType
{
    FileLocation,
    Sample
}
