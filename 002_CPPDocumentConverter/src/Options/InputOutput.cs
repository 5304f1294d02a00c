namespace Options
{
    /// <summary>
    /// What the converter reads: the extensions of the C++ source and header files (Miscellaneous Options).
    /// </summary>
    public static class Input
    {
        public static string[] SourceFileExtensions => CppConversionOptions.FileExtensionArray;
    }

    /// <summary>
    /// How the converted code is written.
    /// </summary>
    public static partial class Output
    {
        public static bool LineFeedsOnly => WelvaRex.GetBool("slash_n_line_endings", false);
    }
}
