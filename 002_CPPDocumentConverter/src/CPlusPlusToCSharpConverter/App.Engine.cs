namespace CPlusPlusToCSharpConverter
{
    /// <summary>
    /// The App members under the names that the conversion engine calls.
    /// </summary>
    public static partial class App
    {
        public static bool _g19 => IsEvaluationMode;

        /// <summary>
        /// Stops the running conversion from inside it, so it cannot be hung.
        /// </summary>
        public static void StopConversion(out bool isHung)
        {
            SetWantsToStop();
            isHung = false;
        }
    }
}
