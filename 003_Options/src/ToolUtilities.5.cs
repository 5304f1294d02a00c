/*
 * Resets per-conversion state, including ProgramData, lambdas and the console-input
 * skip-whitespace flag.
 */
using CodeModel;

public static partial class ToolUtilities
{
    internal static void InitializeInstanceData()
    {
        Indications.Ignore();
        ProgramData.ResetInstanceData();
        Lambdas.ResetLambdas();
        ConsoleInputConversion.ResetLocalData();
    }
}
