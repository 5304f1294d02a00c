/*
 * A Windows Forms window that, after base loading, gives each of its direct child controls a
 * 9-point Segoe UI font.
 */
namespace QtGUI;

internal class MainForm : System.Windows.Forms.Form
{
    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);
        // Only the form's own Controls collection is walked, so controls nested inside containers
        // are not visited here.
        foreach (System.Windows.Forms.Control c in Controls)
        {
            c.Font = new System.Drawing.Font("Segoe UI", 9);
        }
    }

    public MainForm()
    {
    }
}
