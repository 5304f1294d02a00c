/*
 * Lets the user edit text to prepend to converted files and the tag names that mark code to omit,
 * comment or uncomment. Values are read from Options when the form is built and written back only
 * when OK is clicked; Cancel just closes, so edits are discarded. In C++ mode the two text boxes
 * map to separate declaration-file and implementation-file settings. Otherwise one box maps to a
 * single setting, the second box is hidden and everything below it moves up to close the gap.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace JavaToCSConverter
{
	partial class frmAdditionsAndOmissions : BaseForm
	{

		public frmAdditionsAndOmissions()
		{
			InitializeComponent();
			this.Text = "Additions and Omissions";
			txtCommentCode.Text = Options.Setting.CommentCode;
			txtUncommentCodeInCommentsTag.Text = Options.Setting.UncommentCodeInCommentsTag;
			txtUncommentAndConvertCodeInCommentsTag.Text = Options.Setting.UncommentAndConvertCodeInCommentsTag;
			txtOmitCodeTag.Text = Options.Setting.OmitCodeTag;

			// In C++ mode the first box holds declaration-file text and the second holds
			// implementation-file text, and the designer label texts are overwritten.
			if (App.blnCPlusPlus)
			{
				txtAddToTopOfFiles.Text = Options.JavaSetting.AddTextToDeclarationFilesAbove;
				// Puts the caret at the start of the multi-line text.
				txtAddToTopOfFiles.SelectionStart = 0;
				lblAddToTopOfFiles.Text = "Add to the top of converted declaration files";

				lblAddToTopExample.Text = "(e.g., #include statements or comments)";

				txtAddToTopOfImplementationFiles.Text = Options.JavaSetting.AddTextToImplementationFilesAbove;

				lblAddToTopOfImplementationFiles.Text = "Add to the top of converted implementation files";
                lblAddToTopOfImplementationFilesExample.Text = "(e.g., #include statements or comments)";
			}
			else
			{
				txtAddToTopOfFiles.Text = Options.JavaSetting.AddTextToFilesAbove;
                txtAddToTopOfFiles.SelectionStart = 0;
				lblAddToTopOfFiles.Text = "Add to the top of converted files";

				// If neither flag is set, the designer example text is kept.
				if (App.blnCS)
					lblAddToTopExample.Text = "(e.g., 'using' directives or comments)";
				else if (App.blnVBNET)
					lblAddToTopExample.Text = "(e.g., 'import' statements or comments)";

				lblAddToTopOfImplementationFiles.Visible = false;
				lblAddToTopOfImplementationFilesExample.Visible = false;
				txtAddToTopOfImplementationFiles.Visible = false;

				// With the designer positions, this is 96 - 12 = 84 pixels, the vertical space the
				// hidden implementation-file row took up.
				int Movement = txtAddToTopOfImplementationFiles.Top - txtAddToTopOfFiles.Top;

				// Every control below the hidden row moves up by the same amount, and the panel
				// and form shrink by it; a control added below that row must be moved here too or
				// it will overlap or leave a gap.
				lblCommentCode.Top = lblCommentCode.Top - Movement;
				txtCommentCode.Top = txtCommentCode.Top - Movement;

				lblOmitCode.Top = lblOmitCode.Top - Movement;
				txtOmitCodeTag.Top = txtOmitCodeTag.Top - Movement;

				txtUncommentAndConvertCodeInCommentsTag.Top = txtUncommentAndConvertCodeInCommentsTag.Top - Movement;
				lblUncommentAndConvert.Top = lblUncommentAndConvert.Top - Movement;

				txtUncommentCodeInCommentsTag.Top = txtUncommentCodeInCommentsTag.Top - Movement;
				lblUncommentWithoutConversion.Top = lblUncommentWithoutConversion.Top - Movement;

				cmdOK.Top = cmdOK.Top - Movement;
				cmdCancel.Top = cmdCancel.Top - Movement;

				panel1.Height = panel1.Height - Movement;
				this.Height = this.Height - Movement;
			}
		}

		/// <summary>
		/// Opens the program's own help page for this form instead of the default Help-button
		/// behaviour.
		/// </summary>
		protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
		{
			base.OnHelpButtonClicked(e);

		    UIUtility.OpenProgramHelp("additions-and-omissions");

			// Stop the browser from appearing
			e.Cancel = true;
		}

		/// <summary>
		/// Header text is saved untrimmed, so blank lines and spacing typed by the user are kept,
		/// while tag names are trimmed. Which header settings get written follows the same C++
		/// check as the constructor.
		/// </summary>
		void cmdOK_Click(System.Object sender, System.EventArgs e)
		{
			if (App.blnCPlusPlus)
			{
				Options.JavaSetting.AddTextToDeclarationFilesAbove = txtAddToTopOfFiles.Text;
				Options.JavaSetting.AddTextToImplementationFilesAbove = txtAddToTopOfImplementationFiles.Text;
			}
			else
				Options.JavaSetting.AddTextToFilesAbove = txtAddToTopOfFiles.Text;

			Options.Setting.CommentCode = txtCommentCode.Text.Trim();
			Options.Setting.UncommentCodeInCommentsTag = txtUncommentCodeInCommentsTag.Text.Trim();
			Options.Setting.UncommentAndConvertCodeInCommentsTag = txtUncommentAndConvertCodeInCommentsTag.Text.Trim();
			Options.Setting.OmitCodeTag = txtOmitCodeTag.Text.Trim();

			// Setting OK lets the caller tell a save apart from a Cancel close.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		void cmdCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
