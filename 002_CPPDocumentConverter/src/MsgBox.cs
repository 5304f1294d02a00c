/*
 * Routes every message box of the program through one private Show. In command-line mode Show
 * writes the message to the console and reports OK; otherwise it opens a MessageBox titled with
 * the product name unless a title is given. The public helpers differ only in icon and owner,
 * Confirm asks a yes-or-no question, and ShowException builds an error report from an exception
 * and a trace.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// The program's message boxes, titled with the product name and owned by the main window when
/// it is shown. In command-line mode messages go to the console.
/// </summary>
internal static partial class MsgBox
{
    private static DialogResult Show(IWin32Window owner, string message, MessageBoxButtons buttons, MessageBoxIcon icon, string title = null)
    {
        if (Common.CommandLineMode)
        {
            Console.WriteLine(message);
            return DialogResult.OK;
        }
        // With no owner given, the main form owns the box only while it exists and is visible;
        // otherwise the box has no owner.
        owner = owner ?? (Common.MainForm != null && Common.MainForm.Visible ? Common.MainForm : null);
        return MessageBox.Show(owner, message, title ?? App.ProductName, buttons, icon);
    }

    public static void Information(string message) => Show(null, message, MessageBoxButtons.OK, MessageBoxIcon.Information);

    public static void ShowInformation(Form owner, string message) => Show(owner, message, MessageBoxButtons.OK, MessageBoxIcon.Information);

    public static void Warning(string message) => Show(null, message, MessageBoxButtons.OK, MessageBoxIcon.Warning);

    public static void Error(string message) => Show(null, message, MessageBoxButtons.OK, MessageBoxIcon.Error);

    public static void Exclamation(string message) => Exclamation(null, message);

    public static void Exclamation(Form owner, string message) => Show(owner, message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

    public static bool Confirm(Form owner, string question, bool yesIsDefault)
    {
        // In command-line mode every question is answered yes without asking.
        if (Common.CommandLineMode)
        {
            return true;
        }
        return MessageBox.Show(owner, question, App.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
            yesIsDefault ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2) == DialogResult.Yes;
    }

    /// <summary>
    /// Shows the exception, and the trace when one is given.
    /// </summary>
    public static void ShowException(Exception e, string trace)
    {
        string message = e == null ? "Unknown error." : e.GetType().Name + ": " + e.Message + "\n\n" + e.StackTrace;
        // trace must not be null, since its Length is read; an empty trace adds nothing to the
        // message.
        if (trace.Length > 0)
        {
            message += "\n\nTrace:\n" + trace;
        }
        Show(null, message, MessageBoxButtons.OK, MessageBoxIcon.Error, App.ProductName + " Application Error");
    }
}
