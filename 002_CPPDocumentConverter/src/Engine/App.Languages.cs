namespace CPlusPlusToCSharpConverter
{
    public static partial class App
    {
        /// <summary>
        /// The target language, and the source language, of this build.
        /// </summary>
        internal static CodeLanguage _g100 => DestinationIsVB ? CodeLanguage.VBCode : DestinationIsCPlus ? CodeLanguage.CPlusCode : DestinationIsJava ? CodeLanguage.JavaCode : DestinationIsPython ? CodeLanguage.PythonCode : CodeLanguage.CSharpCode;

        internal static CodeLanguage Copyright_LorriVik_g101 => SourceIsVB ? CodeLanguage.VBCode : SourceIsJava ? CodeLanguage.JavaCode : SourceIsCSharp ? CodeLanguage.CSharpCode : CodeLanguage.CPlusCode;
    }
}
