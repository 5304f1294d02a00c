using System;
using System.Windows.Forms;

/// <summary>
/// The evaluation's terms. At the first start they must be accepted, or the program closes; before
/// a newer build is installed, accepting them opens its download page.
/// </summary>
internal class frmTermsAndConditions : frmEUA
{
    private readonly bool atStart;

    public frmTermsAndConditions(bool atStart) : base(false)
    {
        this.atStart = atStart;
        Text = atStart ? App.ProductName + " Evaluation Terms" : "Install the Newest Version";
    }

    /// <summary>
    /// The answer is read when the caller is done with the dialog: the close button sets it after
    /// the dialog has closed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (!disposing)
        {
            return;
        }
        if (atStart)
        {
            UserSettings.TermsAccepted = AcceptedAgreement;
            UserSettings.Save();
            if (!AcceptedAgreement)
            {
                Application.Exit();
            }
        }
        else if (AcceptedAgreement)
        {
            Common.OpenUrl(Registration.DownloadUrl);
        }
    }
}
