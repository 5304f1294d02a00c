using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The option dialogs of the Options menu: the screens that GUIInformation builds.
/// </summary>
internal static partial class OptionDialogs
{
    public static string[] Names => GUIInformation.MenuFormNames.ToArray();

    public static Form Create(string name, int tabIndex) => GUIInformation.CreateForm(name, tabIndex);

    /// <summary>
    /// Every page but the display-only ones changes what a conversion produces.
    /// </summary>
    public static bool AffectsSnippets(string name) =>
        name != GUIInformation.SnippetSyntaxColoringFormText && name != GUIInformation.FontOptionsFormText &&
        name != GUIInformation.DiagnosticOptionsFormText && name != GUIInformation.FileEncodingOptionsFormText;
}
