/*
 * Applies Segoe UI at 9 points to each direct child control when the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

class DorbevoCopyrightForm : Form
{
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        foreach (Control c in Controls)
        {
            c.Font = new System.Drawing.Font("Segoe UI", 9);
        }

    }
}
