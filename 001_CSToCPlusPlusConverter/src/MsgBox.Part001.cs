// Part 001's names for MsgBox's messages (MessageHelper).
using System.Windows.Forms;

internal static partial class MsgBox
{
    public static void ShowMessage(Form owner, string message) => Exclamation(owner, message);
}
