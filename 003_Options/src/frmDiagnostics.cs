/*
 * Edits the two DiagnosticOptions recording flags and shows the log each flag produces. The
 * constructor copies the flags into the checkboxes, disables the label and text box of any flag
 * that is off, and loads a log only when its flag is on and its file exists. OK writes the
 * checkbox states back, and the checkbox handlers keep each label and text box enabled only while
 * its box is checked.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

internal partial class frmDiagnostics : BaseForm
{
	
	public frmDiagnostics()
	{
		InitializeComponent();
		
		Text = "Diagnostic Options";
		
		// Setting Checked raises CheckedChanged, which enables the pair. An unchecked box raises
		// no event, so the else branch disables the pair directly.
		if (DiagnosticOptions.RecordProcessByFile)
			chkRecordProcessByFile.Checked = true;
		else
		{
			lblFilesProcessed.Enabled = false;
			txtLastConversionProcess.Enabled = false;
		}
		if (DiagnosticOptions.RecordLastLinesParsed)
			chkRecordLastLinesParsed.Checked = true;
		else
		{
			lblLastLinesParsed.Enabled = false;
			txtLastCancelledConversionLinesParsed.Enabled = false;
		}
		// When the flag is off or the file is missing, the text box stays empty.
		if (DiagnosticOptions.RecordLastLinesParsed && System.IO.File.Exists(DiagnosticOptions.LastLinesParsedFile))
		{
			TextFileReader.Read(DiagnosticOptions.LastLinesParsedFile, out var lastLinesParsed);
			txtLastCancelledConversionLinesParsed.Text = lastLinesParsed;
		}
		if (DiagnosticOptions.RecordProcessByFile && System.IO.File.Exists(DiagnosticOptions.ProcessByFileLog))
		{
			TextFileReader.Read(DiagnosticOptions.ProcessByFileLog, out var processByFile);
			txtLastConversionProcess.Text = processByFile;
		}
	}
	private void cmdOK_Click(object sender, EventArgs e)
	{
		// Options are saved only here, so Cancel, Escape or closing the window leaves them
		// unchanged.
		DiagnosticOptions.RecordProcessByFile = chkRecordProcessByFile.Checked;
		DiagnosticOptions.RecordLastLinesParsed = chkRecordLastLinesParsed.Checked;
		
		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}
	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		
		BrowserHelper.ShowHelpTopic("diagnostic-options");
		// Cancelling stops the default help handling after the help topic has been opened.
		e.Cancel = true;
	}

	private void chkRecordProcessByFile_CheckedChanged(object sender, EventArgs e)
	{
		// The label follows the checkbox, and the text box then follows the label.
		lblFilesProcessed.Enabled = chkRecordProcessByFile.Checked;
		if (! lblFilesProcessed.Enabled)
			txtLastConversionProcess.Enabled = false;
		else
			txtLastConversionProcess.Enabled = true;
	}

	private void chkRecordLastLinesParsed_CheckedChanged(object sender, EventArgs e)
	{
		lblLastLinesParsed.Enabled = chkRecordLastLinesParsed.Checked;
		if (! lblLastLinesParsed.Enabled)
			txtLastCancelledConversionLinesParsed.Enabled = false;
		else
			txtLastCancelledConversionLinesParsed.Enabled = true;
	}
}
