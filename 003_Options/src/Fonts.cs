/*
 * Reads and writes the four fonts used for snippet and code text, storing each as three separate
 * settings: family name, style and size. Each getter reads its three values through
 * TorbeLio.GetSetting, passing the class defaults as fallbacks, and builds a new Font from them.
 * The matching Set method writes the same three keys from a chosen Font. ShowFontDialog lets the
 * user pick a font and returns it, or null when the dialog is not confirmed.
 */
using System.Drawing;
using System.Windows.Forms;

internal static class

    Fonts

    {
    /// <summary>
    /// These defaults are the fallback values passed to every GetSetting call in this class, so
    /// snippet and code fonts share the same default family, style and size.
    /// </summary>
    private const string DefaultFontFamilyName = "Consolas";
    private const FontStyle DefaultSnippetFontStyle = FontStyle.Regular;
    private const float DefaultSnippetFontSize = 10.2F;

    /// <summary>
    /// Each font uses three keys, and a getter and its setter must name the same three, or a saved
    /// font would never be read back.
    /// </summary>
    private const string SourceSnippetFontFamilyNameSettingsKey = "Snippet source font family name";

    private const string SourceSnippetFontStyleSettingsKey = "Snippet source font style";

    private const string SourceSnippetFontSizeSettingsKey = "Snippet source font size";

    private const string ConvertedSnippetFontFamilyNameSettingsKey = "Snippet target font family name";

    private const string ConvertedSnippetFontStyleSettingsKey = "Snippet target font style";

    private const string ConvertedSnippetFontSizeSettingsKey = "Snippet target font size";

    private const string SourceCodeFontFamilyNameSettingsKey = "Original code font family name";

    private const string SourceCodeFontStyleSettingsKey = "Original code font style";

    private const string SourceCodeFontSizeSettingsKey = "Original code font size";

    private const string ConvertedCodeFontFamilyNameSettingsKey = "Converted code font family name";

    private const string ConvertedCodeFontStyleSettingsKey = "Converted code font style";

    private const string ConvertedCodeFontSizeSettingsKey = "Converted code font size";

    /// <summary>
    /// A new Font is built on every read, so each caller owns the returned object, and disposing it
    /// does not affect later reads.
    /// </summary>
    public static Font DefaultSnippetFont
    {
        get
        {
            return new Font(new FontFamily(DefaultFontFamilyName), DefaultSnippetFontSize, DefaultSnippetFontStyle);
        }
    }

    public static Font SourceSnippetFont
    {
        get
        {
            string familyName = 

                TorbeLio

                .GetSetting(SourceSnippetFontFamilyNameSettingsKey, DefaultFontFamilyName);
            FontStyle style = 

                TorbeLio

                .GetSetting(SourceSnippetFontStyleSettingsKey, DefaultSnippetFontStyle);
            float size = 

                TorbeLio

                .GetSetting(SourceSnippetFontSizeSettingsKey, DefaultSnippetFontSize);

            // If the stored family name is not an installed font, the FontFamily constructor
            // throws. The exception is swallowed and null is returned, so callers of all four font
            // getters must handle null rather than expect a default font.
            try
            {
                return new Font(new FontFamily(familyName), size, style);
            }
                catch
                {
                }

            return null;
        }
    }

    public static Font ConvertedSnippetFont
    {
        get
        {
            string familyName = 

                TorbeLio

                .GetSetting(ConvertedSnippetFontFamilyNameSettingsKey, DefaultFontFamilyName);
            FontStyle style = 

                TorbeLio

                .GetSetting(ConvertedSnippetFontStyleSettingsKey, DefaultSnippetFontStyle);
            float size = 

                TorbeLio

                .GetSetting(ConvertedSnippetFontSizeSettingsKey, DefaultSnippetFontSize);

            // Same fallback as SourceSnippetFont: any failure while building the font yields null.
            try
            {
                return new Font(new FontFamily(familyName), size, style);
            }
                catch
                {
                }

            return null;
        }
    }

    public static Font SourceCodeFont
    {
        get
        {
            // Code fonts pass the same fallback values as the snippet fonts.
            string familyName = 

                TorbeLio

                .GetSetting(SourceCodeFontFamilyNameSettingsKey, DefaultFontFamilyName);
            FontStyle style = 

                TorbeLio

                .GetSetting(SourceCodeFontStyleSettingsKey, DefaultSnippetFontStyle);
            float size = 

                TorbeLio

                .GetSetting(SourceCodeFontSizeSettingsKey, DefaultSnippetFontSize);

            try
            {
                return new Font(new FontFamily(familyName), size, style);
            }
                catch
                {
                }

            return null;
        }
    }

    public static Font ConvertedCodeFont
    {
        get
        {
            string familyName = 

                TorbeLio

                .GetSetting(ConvertedCodeFontFamilyNameSettingsKey, DefaultFontFamilyName);
            FontStyle style = 

                TorbeLio

                .GetSetting(ConvertedCodeFontStyleSettingsKey, DefaultSnippetFontStyle);
            float size = 

                TorbeLio

                .GetSetting(ConvertedCodeFontSizeSettingsKey, DefaultSnippetFontSize);

            try
            {
                return new Font(new FontFamily(familyName), size, style);
            }
                catch
                {
                }

            return null;
        }
    }

    /// <summary>
    /// Writes the font's family name, style and size under the keys SourceSnippetFont reads. A null
    /// font throws NullReferenceException before anything is written.
    /// </summary>
    public static void

        SetSourceSnippetFont

    (Font font)
    {
        

            TorbeLio

            .SetSetting(SourceSnippetFontFamilyNameSettingsKey, font.FontFamily.Name);
        

            TorbeLio

            .SetSetting(SourceSnippetFontStyleSettingsKey, font.Style);
        

            TorbeLio

            .SetSetting(SourceSnippetFontSizeSettingsKey, font.Size);
    }

    /// <summary>
    /// Counterpart of ConvertedSnippetFont; the three values are written by separate calls, family
    /// first.
    /// </summary>
    public static void

        SetConvertedSnippetFont

    (Font font)
    {
        

            TorbeLio

            .SetSetting(
                ConvertedSnippetFontFamilyNameSettingsKey, font.FontFamily.Name);
        

            TorbeLio

            .SetSetting(ConvertedSnippetFontStyleSettingsKey, font.Style);
        

            TorbeLio

            .SetSetting(
                ConvertedSnippetFontSizeSettingsKey, font.Size);
    }

    /// <summary>
    /// Counterpart of SourceCodeFont, writing the three keys it reads.
    /// </summary>
    public static void

        SetSourceCodeFont
        (Font font)
    {
        

            TorbeLio

            .SetSetting(
                SourceCodeFontFamilyNameSettingsKey, font.FontFamily.Name);
        

            TorbeLio

            .SetSetting(SourceCodeFontStyleSettingsKey, font.Style);
        

            TorbeLio

            .SetSetting(SourceCodeFontSizeSettingsKey, font.Size);
    }

    /// <summary>
    /// Counterpart of ConvertedCodeFont, writing the three keys it reads.
    /// </summary>
    public static void

        SetConvertedCodeFont
        (Font font)
    {
        

            TorbeLio

            .SetSetting(
                ConvertedCodeFontFamilyNameSettingsKey, font.FontFamily.Name);
        

            TorbeLio

            .SetSetting(ConvertedCodeFontStyleSettingsKey, font.Style);
        

            TorbeLio

            .SetSetting(ConvertedCodeFontSizeSettingsKey, font.Size);
    }

    /// <summary>
    /// Opens a modal font picker seeded with font and owned by owner. It returns the chosen font on
    /// OK and null on any other result, such as Cancel.
    /// </summary>
    public static Font ShowFontDialog(Font font, Form owner)
    {
        using (FontDialog fontDialog = new FontDialog())
        {
            fontDialog.Font = font;
            // Effects such as underline and strikeout, and colour, are hidden; only family, style
            // and size reach the settings through the setters.
            fontDialog.ShowEffects = false;
            fontDialog.ShowColor = false;
            fontDialog.AllowScriptChange = false;
            fontDialog.AllowVerticalFonts = false;
            // Vector fonts are left out of the list, and FontMustExist makes the dialog reject a
            // typed name that is not an installed font.
            fontDialog.AllowVectorFonts = false;
            fontDialog.FontMustExist = true;

            if (fontDialog.ShowDialog(owner) == DialogResult.OK)
            {
                return fontDialog.Font;
            }
        }

        return null;
    }
}
