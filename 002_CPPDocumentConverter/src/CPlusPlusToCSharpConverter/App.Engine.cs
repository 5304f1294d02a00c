namespace CPlusPlusToCSharpConverter
{
    /// <summary>
    /// The App members under the names that the conversion engine calls.
    /// </summary>
    public static partial class App
    {
        public static bool _g73 => WantsToStop;

        public static bool _g19 => IsEvaluationMode;

        public static void _g79(out bool isHung) => CancelConversion(out isHung);
    }
}
