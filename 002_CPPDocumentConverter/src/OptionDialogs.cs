using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The option dialogs of the Options menu, the toolbar's Options list and find in option dialogs:
/// the pages of OptionsPages, in its order.
/// </summary>
internal static partial class OptionDialogs
{
    public static string[] Names => OptionsPages.SearchablePages.ToArray();

    public static Form Create(string name, int tabIndex) => OptionsPages.CreateOptionsForm(name, tabIndex);

    /// <summary>
    /// Every page but the display-only ones changes what a conversion produces.
    /// </summary>
    public static bool AffectsSnippets(string name) =>
        name != OptionsPages.SnippetSyntaxColoring && name != OptionsPages.SnippetFonts &&
        name != OptionsPages.DiagnosticOptions && name != OptionsPages.FileEncodingOptions;
}
