/*
 * Gives every control placed directly on a derived form a 9-point Segoe UI font when the form
 * loads.
 */
using System;
using System.Windows.Forms;

namespace CSharpToVBConverter
{
	internal class BaseForm : Form
	{
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			foreach (Control ctl in this.Controls)
			{
				ctl.Font = new System.Drawing.Font("Segoe UI", 9);
			}
		}
	}
}
