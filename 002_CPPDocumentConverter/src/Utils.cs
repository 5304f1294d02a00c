using System.IO;
using System.Text;

/// <summary>
/// Reading and writing whole text files, and the flags kept with the user's settings.
/// </summary>
internal static partial class Utils
{
    private const string TranslationRequestedKey = "translation_requested";

    public static void WriteAllText(string path, string text, Encoding encoding)
    {
        File.WriteAllText(path, text, encoding);
    }

    /// <summary>
    /// Reads as FileHelper does (the byte order mark, else the options' input encoding); returns
    /// the encoding.
    /// </summary>
    public static Encoding ReadAllText(string path, out string text)
    {
        FileHelper.ReadFile(path, out text, out Encoding encoding);
        return encoding;
    }

    public static void SaveStringToFile(string path, string text, Encoding encoding) => WriteAllText(path, text, encoding);

    public static void ReadStringFromFile(string path, out string text) => ReadAllText(path, out text);

    public static void WriteToFile(string path, string text, Encoding encoding) => WriteAllText(path, text, encoding);

    public static void ReadFromFile(string path, out string text) => ReadAllText(path, out text);

    public static bool TranslationRequested
    {
        get => UserSettings.GetValue(TranslationRequestedKey, false);
        set => UserSettings.SetValue(TranslationRequestedKey, value);
    }
}
