/*
 * Collects a registration code and an order number, checks them locally and then through
 * App.OKRegUpdate, and requires the license terms to be accepted before the code is saved and the
 * dialog closes with OK. ConverterOK tells the caller whether that whole path succeeded. With
 * UpgradeUnlock set, the Cancel button is hidden, a "Use the Free Edition" button takes its place,
 * and the title-bar control box is removed.
 */
using System;
using System.Windows.Forms;

namespace JavaToCSConverter
{
	partial class frmRegCode : BaseForm
	{

		/// <summary>
		/// Becomes true only after a valid code and accepted license terms, and is never reset.
		/// </summary>
		bool blnConverterOK;

		public frmRegCode(bool UpgradeUnlock)
		{
			InitializeComponent();

			if (UpgradeUnlock)
			{
				cmdCancel.Visible = false;

				cmdUseFreeEdition.Visible = true;
				// The 63-pixel width difference (163 - 100) is used to align the wider button's
				// right edge with Cancel's (left 418 - 63 = 355, right 518) and to shift Unlock
				// left from 313 to 250.
				int intMovement = cmdUseFreeEdition.Width - cmdCancel.Width;
				cmdUseFreeEdition.Left = cmdCancel.Left - intMovement;
				cmdUnlock.Left = cmdUnlock.Left - intMovement;

				this.ControlBox = false;
			}
			else
				cmdUseFreeEdition.Visible = false;

			if (App.blnRuntimeConverter)
			{
				lblRegCode.Text = "Enter your new &registration code";
				lblOrderNumber.Text = "Enter your new &order number";
			}
			else
			{
				lblRegCode.Text = "Enter your &registration code";
				lblOrderNumber.Text = "Enter your &order number";
			}
		}

		public bool ConverterOK
		{
			get { return blnConverterOK; }
		}

		[System.Diagnostics.DebuggerHidden]
		void cmdUnlock_Click(System.Object sender, System.EventArgs e)
			{
                // Any failed check shows a message, focuses the field at fault and returns,
                // leaving the dialog open.
                var regCode = Util.TakeOff54(txtRegCode.Text);
				if (regCode.Length == 0)
				{
					NorriVel.DisplayMessage(this, "Enter your registration code.");
					txtRegCode.Focus();
					return;
				}

				// A code equal to App.RegUpgrade is rejected, so the user has to enter the new
				// code.
				if (regCode == App.RegUpgrade)
				{
					NorriVel.DisplayMessage(this, "Enter the new registration code you received after purchasing.");
					txtRegCode.Focus();
					return;
				}

				string OrderNumber = mskOrderNumber.Text.Trim();
		        if ((OrderNumber.Length == 0))
				{
					NorriVel.DisplayMessage(this, "Enter your order number.");
					mskOrderNumber.Focus();
					return;
				}

                // TryParse leaves 0 when parsing fails, so both non-numeric text and "00000" get
                // the five-digit message.
                int frm_iOrderNumber;
                int.TryParse(OrderNumber, out frm_iOrderNumber);
				if ((frm_iOrderNumber == 0))
				{
					NorriVel.DisplayMessage(this, "The order number should be 5 digits.");
					mskOrderNumber.Focus();
					return;
				}

				// Accepted range is 10000 to 80000 inclusive. For example, a partly filled mask
				// such as "123" parses to 123 and is rejected here.
				if ((frm_iOrderNumber < 10000 | frm_iOrderNumber > 80000))
				{
					NorriVel.DisplayMessage(this, "Please check the order number you received after purchasing.");
					mskOrderNumber.Focus();
					return;
				}

				// The trimmed order-number string, not the parsed number, is what gets checked and
				// saved.
				if (App.OKRegUpdate(regCode, OrderNumber))
				{
					using (var frmAgreeToLicenseTerms = new frmAgreeToLicenses(false))
					{
						frmAgreeToLicenseTerms.ShowDialog(this);

						// Declining the license shows a message and leaves this dialog open with
						// nothing saved.
						if (frmAgreeToLicenseTerms.AgreeToLicenses)
						{
							blnConverterOK = true;

							App.SaveRegCodeKey(regCode, OrderNumber);

							this.DialogResult = System.Windows.Forms.DialogResult.OK;
							this.Close();
						}
						else
							NorriVel.DisplayMessage("You have not accepted the license terms.");
					}

				}
				else
				{
                    NorriVel.DisplayWarning(this, RegStrings.RegInvalid() + " (" + regCode + "). " + RegStrings.RegPleaseCheckKey() + ".");
				}
			}

		void cmdCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}
		void cmdUseFreeEdition_Click(System.Object sender, System.EventArgs e)
		{

			this.Close();
		}

		/// <summary>
		/// Both Enter and MouseUp put the caret at position 0, so typing fills the mask from its
		/// first digit.
		/// </summary>
		void mskOrderNumber_Enter(System.Object sender, System.EventArgs e)
		{
			mskOrderNumber.SelectionStart = 0;
		}
		void mskOrderNumber_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mskOrderNumber.SelectionStart = 0;
		}
	}
}
