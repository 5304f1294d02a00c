/*
 * A form that, after loading, sets each direct child control's font to Segoe UI 9pt.
 */
using System.Windows.Forms;

internal class JavaUi : Form
{
    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);

        // Only direct children are visited, since Controls does not include nested controls.
        foreach (var control in Controls)
        {
            ((Control)control).Font = new System.Drawing.Font("Segoe UI", 9F);
        }
    }
}
