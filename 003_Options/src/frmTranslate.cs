using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Asks once, on a first run under a language other than English, whether the user will help
/// translate the program; OK is the user's yes.
/// </summary>
internal class frmTranslate : BaseForm
{
    public frmTranslate(bool firstRun)
    {
        Text = App.ProductName;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(420, 130);
        var prompt = new Label { Location = new Point(12, 12), Size = new Size(396, 60), Text = "Would you like to help translate " + App.ProductName + " into your language?" };
        var cmdYes = new Button { Text = "&Yes", DialogResult = DialogResult.OK, Location = new Point(232, 88), Size = new Size(84, 30) };
        var cmdNo = new Button { Text = "&No", DialogResult = DialogResult.Cancel, Location = new Point(324, 88), Size = new Size(84, 30) };
        Controls.AddRange(new Control[] { prompt, cmdYes, cmdNo });
        AcceptButton = cmdYes;
        CancelButton = cmdNo;
    }
}
