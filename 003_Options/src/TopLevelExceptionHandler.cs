using System;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Handles exceptions that reach the UI thread by showing their message; the stack trace is not
/// shown.
/// </summary>
internal class TopLevelExceptionHandler
{
    [System.Diagnostics.DebuggerHidden]
    public void OnThreadException(object sender, ThreadExceptionEventArgs t)
    {
        // Runs the command-line conversion step first when the program was started as a
        // command-line conversion.
        if (

            CommandLineArgumentParser

            .CommandLineConversion)
        {
            

                CommandLineArgumentParser

                .HandleConversionWithOptionsArguments();
        }

            Exception e = t.Exception;

        

            Msgbox

            .Critical("Exception:\n\t" + e.Message);
    }
}
