/// <summary>
/// The folder and command-line conversion under the names that the main window calls; each
/// starts with no stop pending from an earlier one.
/// </summary>
internal static partial class ConversionProcess
{
    public static void Convert(bool batch)
    {
        CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
        ConvertFolder(batch);
    }

    public static void RunCommandLine(string[] args, bool useOptionsFile)
    {
        CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
        ConvertFromCommandLine(args, useOptionsFile);
    }
}
