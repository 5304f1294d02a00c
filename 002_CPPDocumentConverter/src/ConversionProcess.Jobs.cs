/// <summary>
/// The folder and command-line conversion under the names that the main window calls.
/// </summary>
internal static partial class ConversionProcess
{
    public static void Convert(bool batch) => ConvertFolder(batch);

    public static void RunCommandLine(string[] args, bool useOptionsFile) => ConvertFromCommandLine(args, useOptionsFile);
}
