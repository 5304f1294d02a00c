namespace CPlusPlusToCSharpConverter
{
    /// <summary>
    /// The names under which part 004 reads App's flags.
    /// </summary>
    public static partial class App
    {
        public static bool TargetIsVBNET => DestinationIsVB;
        public static bool TargetIsJava => DestinationIsJava;
        public static bool TargetIsJavaScript => false;
        public static bool TestSuiteRunning { get; set; }
    }
}
