namespace CPlusPlusToCSharpConverter
{
    /// <summary>
    /// The names under which part 001 reads App's flags.
    /// </summary>
    public static partial class App
    {
        public static string ConvertedLanguage => TargetLanguage;
        public static bool TargetIsCPlusPlus => DestinationIsCPlus;
        public static string SourceProjectExtension => SourceProjectFileExtension;
    }
}
