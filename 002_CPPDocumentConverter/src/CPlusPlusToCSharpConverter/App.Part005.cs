namespace CPlusPlusToCSharpConverter
{
    /// <summary>
    /// The names under which part 005 reads App's target flags.
    /// </summary>
    public static partial class App
    {
        public static bool blnCPlusPlus => DestinationIsCPlus;
        public static bool blnCS => DestinationIsCSharp;
        public static bool blnVBNET => DestinationIsVB;
    }
}
