/*
 * For each input file, gets generated text through ConvertOutputFile.GenerateNextConvPath. It then
 * lists every comment line that contains one of three configured message markers, showing the
 * file, a 1-based line number and the trimmed line. The constructor sets ShowMessage to true only
 * when no line was found. The list can be saved to a text file. A ListViewColumnSorter
 * recalculates column widths on load and on resizes after the form is first shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JavaToCSConverter
{
	partial class frmRemainingMessages : BaseForm
	{

		readonly ListViewColumnSorter lvwColumnSorter;

		/// <summary>
		/// Resize events raised before the form is first shown skip the width refresh.
		/// </summary>
		bool blnShown = false;

		public frmRemainingMessages(List<string> FilesArray, out bool ShowMessage)
		{
			InitializeComponent();

			// Anchors set in code let the list grow with the form while the buttons stay at the
			// bottom right.
			lsvMessages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			cmdOutputToFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmdClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			lvwColumnSorter = new ListViewColumnSorter(lsvMessages, this);

			string NextText;
			int intLineNum;

			string[] FirstLines;

			for (int i = 0; i <= (FilesArray.Count - 1); i++)
			{

				ConvertOutputFile.GenerateNextConvPath(FilesArray[i], out NextText);
				FirstLines = LineParser.SplitLines(NextText);

				// Check whether there are any possible issues to list
				for (int j = 0; j <= (FirstLines.Length - 1); j++)
				{

					// Comment detection always uses C++ rules, whatever the target language is.
					if (LineParser.IsCommentLine(FirstLines[j], 0, LanguageType.CPlusPlus, true, true, true))
					{
						// Match is case-insensitive against any of the three message settings; a
						// line is added at most once even if it holds several markers.
						if (Util.IndexOfIgnoreCase(FirstLines[j], Options.JavaSetting.MsgSuggestedInstead) > -1 || Util.IndexOfIgnoreCase(FirstLines[j], Options.JavaSetting.MsgCommentedOut) > -1 || Util.IndexOfIgnoreCase(FirstLines[j], Options.JavaSetting.MsgNotTranslated) > -1)
						{
							ListViewItem lvwItemX = new ListViewItem(FilesArray[i]);

							intLineNum = j + 1;
							lvwItemX.SubItems.Add(intLineNum.ToString());

							lvwItemX.SubItems.Add(FirstLines[j].TrimEnd('\r').Trim());

							lsvMessages.Items.Add(lvwItemX);
						}
					}

				}
			}

			ShowMessage = (lsvMessages.Items.Count==0);
		}

		void cmdClose_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}

		void cmdOutputToFile_Click(System.Object sender, System.EventArgs e)
		{
			string str = UIUtility.GetRichestPossibleSaveAsPath("Save Conversion Messages", "Log Files (*.txt)|*.txt|All Files (*.*)|*.*", ".txt", "", "", this);

		    // An empty path means the save dialog was cancelled, and nothing is written.
		    if (str.Length > 0)
			{

				int i;
                string FileText = "";


				for (i = 0; i <= (lsvMessages.Items.Count - 1); i++)
				{
					// Each item becomes three "Header: value" lines followed by a dashed
					// separator, in the list's current order. The column header texts are the
					// labels, so renaming a column changes the file format.
					FileText = FileText + lsvMessages.Columns[0].Text + ": " + lsvMessages.Items[i].SubItems[0].Text + "\r\n" + lsvMessages.Columns[1].Text + ": " + lsvMessages.Items[i].SubItems[1].Text + "\r\n" + lsvMessages.Columns[2].Text + ": " + lsvMessages.Items[i].SubItems[2].Text + "\r\n--------------------------------------------------------------------------------------\r\n";
				}

				ConvertOutputFile.WriteStringToTextFile(str, FileText, System.Text.Encoding.UTF8);
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			blnShown = true;
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			// Refreshes widths only once the form is on screen.
			if (blnShown)
			{
				if (lvwColumnSorter != null)
					lvwColumnSorter.RefreshWidths();

				this.Invalidate();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Sets the widths once before the form is first displayed, because resizes before
			// OnShown are ignored.
			if (lvwColumnSorter != null)
				lvwColumnSorter.RefreshWidths();

		}
	}
}
