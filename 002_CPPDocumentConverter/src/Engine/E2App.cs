namespace CPlusPlusToCSharpConverter
{
    /// <summary>
    /// The language flags under the engine's names, numbered in the order App declares them.
    /// </summary>
    public static partial class App
    {
        public static bool _g29 => ConvertVBtoCSharp;
        public static bool _g30 => ConvertCSharpToVB;
        public static bool _g34 => ConvertToCSharp;
        public static bool _g35 => ConvertToJava;
        public static bool Copyright_LorriVik_g36 => ConvertToPython;
        public static bool ElvaLin_g36 => ConvertToPython;
        public static bool _g37 => ConvertCSharpToCPlus;
        public static bool _g38 => ConvertCSharpToJava;
        public static bool _g40 => SourceIsVB;
        public static bool Copyright_LorriVik_g41 => SourceIsCPlus;
        public static bool _g42 => SourceIsJava;
        public static bool _g43 => SourceIsCSharp;
        public static bool _g44 => DestinationIsVB;
        public static bool _g45 => DestinationIsCPlus;
        public static bool Copyright_LorriVik_g46 => DestinationIsJava;
        public static bool _g47 => DestinationIsCSharp;
        public static bool _g48 => DestinationIsPython;
        public static bool _g49 => InvolvesVB;
        public static bool _g50 => InvolvesCPlus;
        public static bool Copyright_LorriVik_g51 => InvolvesJava;
        public static bool _g52 => InvolvesCSharp;
        public static bool _g53 => ConvertFromJavaOrCSharp;
    }
}

namespace CPlusPlusToCSharpConverter
{
    public static partial class App
    {
        public static bool Copyright_LorriVik_g31 => ConvertJavaToCSharp;

        /// <summary>
        /// The target language, and the source language, of this build.
        /// </summary>
        internal static CodeLanguage _g100 => DestinationIsVB ? CodeLanguage.VBCode : DestinationIsCPlus ? CodeLanguage.CPlusCode : DestinationIsJava ? CodeLanguage.JavaCode : DestinationIsPython ? CodeLanguage.PythonCode : CodeLanguage.CSharpCode;

        internal static CodeLanguage Copyright_LorriVik_g101 => SourceIsVB ? CodeLanguage.VBCode : SourceIsJava ? CodeLanguage.JavaCode : SourceIsCSharp ? CodeLanguage.CSharpCode : CodeLanguage.CPlusCode;
    }
}
