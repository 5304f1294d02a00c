/*
 * Shows the license text in a read-only rich text box with its section titles in bold. Unless
 * built read-only, it also offers accept and decline choices, and the choice is copied into
 * AcceptedAgreement only when the Close button's click handler runs. Read-only mode hides both
 * choices and grows the text box into their space. A right-click menu offers Select All and Copy,
 * and each item is enabled from the current selection just before the menu opens.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

internal partial class frmEUA : FormWithInheritableTextBases
{
	private readonly bool readOnly; // read-only => inability to accept agreement
	/// <summary>
	/// Stays false unless cmdClose_Click copies a checked accept option, so closing the form any
	/// other way, such as the title bar, reports the agreement as not accepted.
	/// </summary>
	private bool acceptedAgreement = false;

	private IContainer components;
	private Button cmdClose;
	private ContextMenuStrip ctxRightClick;
	private ToolStripMenuItem mnuSelectAll;
	private ToolStripMenuItem mnuCopy;
	private RadioButton optDeclineAgreement;
	private RadioButton optAcceptAgreement;
	private RichTextBox txtEUA;

	public frmEUA(bool readOnly) : base()
	{

		// This call is required by the Windows Form Designer.
		InitializeComponent();

		// Add any initialization after the InitializeComponent() call.
		this.readOnly = readOnly;
		if (readOnly)
		{
			// don't need these controls then
			optAcceptAgreement.Visible = false;
			optDeclineAgreement.Visible = false;
			// need to make the text box larger
			txtEUA.Height += (int)((optAcceptAgreement.Height + optDeclineAgreement.Height) * 1.25); // 1.25 for space b/w
		}
		else
		{
			// Decline is the starting choice, so acceptance needs an explicit click.
			optDeclineAgreement.Checked = true;
		}
	}

	public bool AcceptedAgreement
	{
		get
		{
			return acceptedAgreement;
		}
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		if (!readOnly)
		{
			acceptedAgreement = optAcceptAgreement.Checked;
		}
		Close();
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		SetText(txtEUA, App.ProductTitle, App.CompanyName, App.ProductName);
	}

	private static void SetText(RichTextBox rtf, string productTitle, string companyName, string product)
	{
		// Each line break becomes a single character so that the offsets found in fullLicense
		// match the character positions Select uses in the box.
		string fullLicense = EUAText.LicenseText(productTitle, companyName, product).Replace("\r\n", "\r");
		string[] sectionTitles = EUAText.SectionTitles;

		rtf.Text = fullLicense;

		foreach (string title in sectionTitles)
		{
			// The ordinal search finds the first occurrence of each title, and only that
			// occurrence is made bold.
			int titleIndex = fullLicense.IndexOf(title, StringComparison.Ordinal);
			 rtf.Select(titleIndex, title.Length);
			 // Building the font from the selection's current font keeps its family and size and
			 // only adds bold.
			 rtf.SelectionFont = new Font(rtf.SelectionFont, FontStyle.Bold);
		}

		// The caret goes back to the start so the text shows from the top with no title left
		// highlighted.
		rtf.DeselectAll();
		rtf.SelectionStart = 0;
	}

	private void mnuSelectAll_Click(object sender, EventArgs e)
	{
		// Focus comes first so the selection is shown highlighted.
		txtEUA.Focus();
		txtEUA.SelectAll();
	}

	private void mnuCopy_Click(object sender, EventArgs e)
	{
		txtEUA.Copy();
	}

	/// <summary>
	/// Runs before the menu appears, so the items reflect the selection at the moment of the
	/// right-click.
	/// </summary>
	private void ctxRightClick_Opening(object sender, CancelEventArgs e)
	{
		// disabled if already all selected
		mnuSelectAll.Enabled = !(txtEUA.SelectedText.Length == txtEUA.Text.Length);
		mnuCopy.Enabled = (txtEUA.SelectedText.Length > 0);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		this.cmdClose = new Button();
		this.ctxRightClick = new ContextMenuStrip(this.components);
		this.mnuSelectAll = new ToolStripMenuItem();
		this.mnuCopy = new ToolStripMenuItem();
		this.optDeclineAgreement = new RadioButton();
		this.optAcceptAgreement = new RadioButton();
		this.txtEUA = new RichTextBox();
		this.ctxRightClick.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdClose
		//
		this.cmdClose.DialogResult = DialogResult.Cancel;
		this.cmdClose.Location = new Point(561, 484);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new Size(90, 32);
		this.cmdClose.TabIndex = 3;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += new EventHandler(this.cmdClose_Click);
		//
		// ctxRightClick
		//
		this.ctxRightClick.ImageScalingSize = new Size(20, 20);
		this.ctxRightClick.Items.AddRange(new ToolStripItem[] { this.mnuSelectAll, this.mnuCopy });
		this.ctxRightClick.Name = "ctxRightClick";
		this.ctxRightClick.Size = new Size(193, 52);
		this.ctxRightClick.Opening += new CancelEventHandler(this.ctxRightClick_Opening);
		//
		// mnuSelectAll
		//
		this.mnuSelectAll.Name = "mnuSelectAll";
		this.mnuSelectAll.ShortcutKeys = Keys.A | Keys.Control;
		this.mnuSelectAll.Size = new Size(192, 24);
		this.mnuSelectAll.Text = "Select &All";
		this.mnuSelectAll.Click += new EventHandler(this.mnuSelectAll_Click);
		//
		// mnuCopy
		//
		this.mnuCopy.Name = "mnuCopy";
		this.mnuCopy.ShortcutKeys = Keys.C | Keys.Control;
		this.mnuCopy.Size = new Size(192, 24);
		this.mnuCopy.Text = "&Copy";
		this.mnuCopy.Click += new EventHandler(this.mnuCopy_Click);
		//
		// optDeclineAgreement
		//
		this.optDeclineAgreement.BackColor = Color.Transparent;
		this.optDeclineAgreement.Checked = true;
		this.optDeclineAgreement.Location = new Point(12, 450);
		this.optDeclineAgreement.Name = "optDeclineAgreement";
		this.optDeclineAgreement.Size = new Size(389, 24);
		this.optDeclineAgreement.TabIndex = 2;
		this.optDeclineAgreement.TabStop = true;
		this.optDeclineAgreement.Text = "I &do not accept the agreement";
		this.optDeclineAgreement.UseVisualStyleBackColor = false;
		//
		// optAcceptAgreement
		//
		this.optAcceptAgreement.BackColor = Color.Transparent;
		this.optAcceptAgreement.Location = new Point(12, 425);
		this.optAcceptAgreement.Name = "optAcceptAgreement";
		this.optAcceptAgreement.Size = new Size(347, 24);
		this.optAcceptAgreement.TabIndex = 1;
		this.optAcceptAgreement.TabStop = true;
		this.optAcceptAgreement.Text = "I &accept the agreement";
		this.optAcceptAgreement.UseVisualStyleBackColor = false;
		//
		// txtEUA
		//
		this.txtEUA.BackColor = SystemColors.Window;
		this.txtEUA.ContextMenuStrip = this.ctxRightClick;
		this.txtEUA.Location = new Point(12, 12);
		this.txtEUA.Name = "txtEUA";
		this.txtEUA.ReadOnly = true;
		this.txtEUA.ScrollBars = RichTextBoxScrollBars.Vertical;
		this.txtEUA.Size = new Size(639, 400);
		this.txtEUA.TabIndex = 0;
		this.txtEUA.TabStop = false;
		this.txtEUA.Text = "";
		//
		// frmEUA
		//
		this.AutoScaleDimensions = new SizeF(120f, 120f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = SystemColors.Control;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new Size(662, 528);
		this.Controls.Add(this.optDeclineAgreement);
		this.Controls.Add(this.optAcceptAgreement);
		this.Controls.Add(this.txtEUA);
		this.Controls.Add(this.cmdClose);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmEUA";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "End User License Agreement";
		this.ctxRightClick.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
