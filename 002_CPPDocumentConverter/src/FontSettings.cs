/*
 * Saves and loads four code fonts (snippet source, snippet target, original code, converted code)
 * through UserSettings, and lets the user pick one with a FontDialog. Each font is stored as three
 * separate values under its own keys: family name, style and size. Each getter passes Consolas,
 * regular and 10.2 as the defaults and returns null when no Font can be built from the stored
 * values. Each Save method writes the same three values back, so a font passes between the dialog,
 * storage and the getters as those three parts only.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;

internal static partial class FontSettings
{
    private const string DefaultFontFamilyName = "Consolas";
    private const FontStyle DefaultFontStyle = FontStyle.Regular;
    /// <summary>
    /// The Font constructors below take this as a size in points, their default unit.
    /// </summary>
    private const float DefaultFontSize = 10.2f;
    /// <summary>
    /// Each font owns one triple of family, style and size keys. A getter and its Save method must
    /// use the same triple, or saved values will never be read back.
    /// </summary>
    private const string SnippetSourceFontFamilyKey = "snippet_source_font_family_name";
    private const string SnippetSourceFontStyleKey = "snippet_source_font_style";
    private const string SnippetSourceFontSizeKey = "snippet_source_font_size";
    private const string SnippetTargetFontFamilyKey = "snippet_target_font_family_name";
    private const string SnippetTargetFontStyleKey = "snippet_target_font_style";
    private const string SnippetTargetFontSizeKey = "snippet_target_font_size";
    private const string OriginalCodeFontFamilyKey = "original_code_font_family_name";
    private const string OriginalCodeFontStyleKey = "original_code_font_style";
    private const string OriginalCodeFontSizeKey = "original_code_font_size";
    private const string ConvertedCodeFontFamilyKey = "converted_code_font_family_name";
    private const string ConvertedCodeFontStyleKey = "converted_code_font_style";
    private const string ConvertedCodeFontSizeKey = "converted_code_font_size";

    /// <summary>
    /// Builds a new Font on every call, so each caller owns the returned object and its disposal.
    /// </summary>
    public static Font DefaultCodeFont
    {
        get
        {
            return new Font(new FontFamily(DefaultFontFamilyName), DefaultFontSize, FontStyle.Regular);
        }
    }

    public static Font SnippetSourceFont
    {
        get
        {
            // Reads each part separately. A missing key yields the default for that part only, so
            // a stored family can combine with a default size.
            string familyName = UserSettings.GetString(SnippetSourceFontFamilyKey, DefaultFontFamilyName);
            FontStyle style = UserSettings.GetEnum(SnippetSourceFontStyleKey, FontStyle.Regular);
            float size = UserSettings.GetFloat(SnippetSourceFontSizeKey, DefaultFontSize);

            // FontFamily throws for a family name that is not installed, and Font throws when the
            // family lacks the requested style. Either case is caught here.
            try
            {
                return new Font(new FontFamily(familyName), size, style);
            }
            catch
            {
            }

            // Null signals that the stored values could not form a font, so callers must check for
            // it.
            return null;
        }
    }

    /// <summary>
    /// Same read-build-or-null steps as SnippetSourceFont, using the snippet target keys.
    /// </summary>
    public static Font SnippetTargetFont
    {
        get
        {
            string familyName = UserSettings.GetString(SnippetTargetFontFamilyKey, DefaultFontFamilyName);
            FontStyle style = UserSettings.GetEnum(SnippetTargetFontStyleKey, FontStyle.Regular);
            float size = UserSettings.GetFloat(SnippetTargetFontSizeKey, DefaultFontSize);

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
    /// Same read-build-or-null steps, using the original code keys.
    /// </summary>
    public static Font OriginalCodeFont
    {
        get
        {
            string familyName = UserSettings.GetString(OriginalCodeFontFamilyKey, DefaultFontFamilyName);
            FontStyle style = UserSettings.GetEnum(OriginalCodeFontStyleKey, FontStyle.Regular);
            float size = UserSettings.GetFloat(OriginalCodeFontSizeKey, DefaultFontSize);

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
    /// Same read-build-or-null steps, using the converted code keys.
    /// </summary>
    public static Font ConvertedCodeFont
    {
        get
        {
            string familyName = UserSettings.GetString(ConvertedCodeFontFamilyKey, DefaultFontFamilyName);
            FontStyle style = UserSettings.GetEnum(ConvertedCodeFontStyleKey, FontStyle.Regular);
            float size = UserSettings.GetFloat(ConvertedCodeFontSizeKey, DefaultFontSize);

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
    /// Writes the family name, style and size that the matching getter reads back. The font must
    /// not be null.
    /// </summary>
    public static void SaveSnippetSourceFont(Font font)
    {
        UserSettings.SetString(SnippetSourceFontFamilyKey, font.FontFamily.Name);
        UserSettings.SetEnum(SnippetSourceFontStyleKey, font.Style);
        UserSettings.SetFloat(SnippetSourceFontSizeKey, font.Size);
    }

    public static void SaveSnippetTargetFont(Font font)
    {
        UserSettings.SetString(SnippetTargetFontFamilyKey, font.FontFamily.Name);
        UserSettings.SetEnum(SnippetTargetFontStyleKey, font.Style);
        UserSettings.SetFloat(SnippetTargetFontSizeKey, font.Size);
    }

    public static void SaveOriginalCodeFont(Font font)
    {
        UserSettings.SetString(OriginalCodeFontFamilyKey, font.FontFamily.Name);
        UserSettings.SetEnum(OriginalCodeFontStyleKey, font.Style);
        UserSettings.SetFloat(OriginalCodeFontSizeKey, font.Size);
    }

    public static void SaveConvertedCodeFont(Font font)
    {
        UserSettings.SetString(ConvertedCodeFontFamilyKey, font.FontFamily.Name);
        UserSettings.SetEnum(ConvertedCodeFontStyleKey, font.Style);
        UserSettings.SetFloat(ConvertedCodeFontSizeKey, font.Size);
    }

    /// <summary>
    /// The dialog starts from currentFont. The result is the chosen Font on OK and null on cancel,
    /// and the caller owns the returned font.
    /// </summary>
    public static Font ChooseFont(Font currentFont, Form owner)
    {
        using (FontDialog dialog = new FontDialog())
        {
            dialog.Font = currentFont;
            // Effects and colour are hidden because only family, style and size are stored.
            // Anything else chosen here would be lost on the next load.
            dialog.ShowEffects = false;
            dialog.ShowColor = false;
            dialog.AllowScriptChange = false;
            dialog.AllowVerticalFonts = false;
            dialog.AllowVectorFonts = false;
            // Fonts that are not installed cannot be chosen, so a returned family can also be
            // rebuilt by the getters.
            dialog.FontMustExist = true;

            if (dialog.ShowDialog(owner) == DialogResult.OK)
            {
                return dialog.Font;
            }

            return null;
        }
    }
}
