/*
 * Shows the caller's message under a title naming the free edition, with a purchase prompt and a
 * link whose text is the purchase page address. Clicking the link opens that same text in the
 * browser.
 */
using System;
using System.Windows.Forms;

internal partial class frmFreeEditionNag : BaseForm
{
	
	public frmFreeEditionNag(string message)
	{
		InitializeComponent();
		
		Text = App.ProductName + " " + Edition.GetFreeEditionLabel();
		
		lblPurchase.Text = Edition.GetPurchasePrompt() + ":";
		
		linkPurchasePage.Text = ProductUrls.PurchasePage;
		
		lblMessage.Text = message;
	}
	private void cmdClose_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void linkPurchasePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		linkPurchasePage.LinkVisited = true;
		// The link's display text is the address opened, so changing the text changes the target.
		BrowserHelper.OpenUrl(linkPurchasePage.Text);
	}
}
