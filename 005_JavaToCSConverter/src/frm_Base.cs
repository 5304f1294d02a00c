/*
 * Sets Segoe UI 9 on the form's direct child controls once the base load handling has run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

class frm_Base : Form
{
   protected override void OnLoad(EventArgs e)
   {
      base.OnLoad(e);

      foreach (Control control in this.Controls)
         control.Font = new Font("Segoe UI", 9);
   }
}
