/*
 * Shows a small wait dialog with a message and a cycling progress bar that closes itself once the
 * supplied isComplete callback returns true. The wait runs in OnActivated on the UI thread,
 * polling every 200 ms and pumping messages with Application.DoEvents so the form keeps painting.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
namespace CSharpToCPlusPlus;

internal class frmWait : BaseForm
{
        public frmWait(string title, string message, Func<bool> isComplete)
	{
		//This call is required by the designer.
		InitializeComponent();

                this.isComplete = isComplete;
                this.pgWait.Maximum = 10;

		//Add any initialization after the InitializeComponent() call.
		this.Text = title;
		lblWait.Text = message;
                // At designer sizes, (20 + 27) * 3 = 141 high, and 527 * 1.085 = 571.795,
                // truncated to 571 wide.
                this.Height = (lblWait.Height + pgWait.Height) * 3;
                this.Width = (int)(pgWait.Width * 1.085);
	}

	#region Private fields

        private readonly Func<bool> isComplete;

	#endregion

	#region Protected methods

        protected override void OnActivated(EventArgs e)
	{
		base.OnActivated(e);
                // isComplete must turn true through other work, such as another thread or messages
                // handled in DoEvents, or the loop never ends.
                while (!isComplete())
                {
                        // With Maximum 10 the bar steps 0→1…9→10, then 11 % 10 = 1, so after the
                        // first step it cycles 1 to 10 and never shows empty.
                        int next = (pgWait.Value + 1) % pgWait.Maximum;
                        pgWait.Value = next == 0 ? pgWait.Maximum : next;
                        this.Refresh();
                        Application.DoEvents();
                        Thread.Sleep(200);
                }
                Close();
	}
	#endregion

	#region Dispose method

        protected override void Dispose(bool disposing)
	{
                if (disposing && components != null)
			components.Dispose();

                base.Dispose(disposing);
	}
	#endregion

	#region Windows Forms Designer generated code
        private System.ComponentModel.Container components;
        private Label lblWait;
        private ProgressBar pgWait;

        private void InitializeComponent()
	{
                lblWait = new Label();
                pgWait = new ProgressBar();
                SuspendLayout();
                //
                //lblWait
                //
                lblWait.BackColor = SystemColors.Control;
                lblWait.Location = new Point(12, 12);
                lblWait.Name = "lblWait";
                lblWait.Size = new Size(527, 20);
                lblWait.TabIndex = 1;
                lblWait.Text = "<set at runtime>";
                //
                //pgWait
                //
                pgWait.Location = new Point(12, 41);
                pgWait.Name = "pgWait";
                pgWait.Size = new Size(527, 27);
                pgWait.TabIndex = 2;
                //
                //frmWait
                //
                AutoScaleDimensions = new SizeF(120.0f, 120.0f);
                AutoScaleMode = AutoScaleMode.Dpi;
                ClientSize = new Size(550, 81);
                this.ControlBox = false;
                this.Controls.Add(this.pgWait);
                this.Controls.Add(this.lblWait);
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                Name = "frmWait";
                this.ShowIcon = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterScreen;
                this.Text = "<set at runtime>";
                ResumeLayout(false);
        }
	#endregion
}
