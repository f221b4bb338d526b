/*
 * Runs an account-creation page for a visitor who is not logged on. On first load it may prefill
 * and lock the email box from the "EmailTo" session value, asks the server whether the security
 * phrase is enabled, shows or hides that field, and focuses the first field still to fill. On
 * submit, the passwords must match before MailArmourSetupAccount is called. A zero result
 * redirects to the message page or to a ReturnUrl that IsLocalUrl accepts. Any other code becomes
 * a server-supplied message in the error label.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using SRT.Titan.Interop;

public partial class MailArmourAccountSetup : SRTPage
{

    protected void Page_Load(object sender, EventArgs e)
    {
        IServer server = SRTServer;
        // GetSecurityPhraseEnabled reports zero when the phrase is off; any other value shows the
        // phrase field and label.
        int iSecurityPhraseEnabled = 0;

        // Only on the first request, so values entered before a postback are not reset.
        if (!IsPostBack)
        {
            // MAIL-9749 - Check for a session variable called "EmailTo" and if present, populate the email textbox
            string emailTo = (string)Session["EmailTo"];
            // A missing session value becomes "", which keeps the later comparison with "" valid.
            if (String.IsNullOrEmpty(emailTo)) emailTo = "";

            AccountEmailAddress.Text = emailTo;

            if (String.IsNullOrEmpty(emailTo))
                AccountEmailAddress.Focus();        // No "EmailTo", so they have to enter the email address
            else
            {
                AccountPassword.Focus();            // Has "EmailTo" so need to populate the password
                AccountEmailAddress.Enabled = false;// prevent them from changing the email address
            }

            server.GetSecurityPhraseEnabled(out iSecurityPhraseEnabled);

            AccountSecurityPhrase.Enabled = (iSecurityPhraseEnabled == 0) ? false : true;
            AccountSecurityPhrase.Visible = (iSecurityPhraseEnabled == 0) ? false : true;
            LabelSecurityPhrase.Enabled = (iSecurityPhraseEnabled == 0) ? false : true;
            LabelSecurityPhrase.Visible = (iSecurityPhraseEnabled == 0) ? false : true;
            
            // This later Focus call replaces the password focus set above, but only when the email
            // is prefilled and the phrase field is shown.
            if ((iSecurityPhraseEnabled != 0) && (emailTo != ""))
                 AccountSecurityPhrase.Focus();
        }
    }

    // Not logged in so return false.
    protected override bool RequiresLogon()
    {
        return false;
    }

    protected void AccountCreate_Click(object sender, EventArgs e)
    {
        try
        {
            IServer server = this.SRTServer;
            int iErrorCode = 0;

            // Check passwords
            if (AccountPassword.Text != AccountVerifyPassword.Text)
            {
                AccountSetupErrorMessage.Text = "Passwords do not match, please verify password";
                AccountSetupErrorMessage.Enabled = true;
                AccountSetupErrorMessage.Visible = true;
                // Returning here means mismatched passwords never reach the server.
                return;
            }

            string strUserOptions = "";

            // Zero means success; any other value is an error code that GetErrorMessage turns into
            // text.
            iErrorCode = MailArmourSetupAccount(AccountEmailAddress.Text, AccountPassword.Text, AccountSecurityPhrase.Text, strUserOptions, false);

            if (iErrorCode == 0)
            {
                string strReturnUrl = "~/MailArmourMessage.aspx";
                // A ReturnUrl that fails IsLocalUrl is ignored, so the default page is used
                // instead.
                if (!string.IsNullOrEmpty(Request["ReturnUrl"]) && IsLocalUrl(Request["ReturnUrl"]))
                {
                    strReturnUrl = Request["ReturnUrl"];
                }

                Response.Redirect(strReturnUrl);
            }
            else
            {
                AccountSetupErrorMessage.Text = server.GetErrorMessage(iErrorCode);
                AccountSetupErrorMessage.Enabled = true;
                AccountSetupErrorMessage.Visible = true;
            }
        }
        catch (System.Exception exception)
        {
            LogException(exception);
        }
    }

    private bool IsLocalUrl(string url)
    {
        if (string.IsNullOrEmpty(url))
            return false;

        if (url[0] == '/')
            return url.Length == 1 || (url[1] != '/' && url[1] != '\\');

        if (url.Length > 1 && url[0] == '~' && url[1] == '/')
            return url.Length == 2 || (url[2] != '/' && url[2] != '\\');

        Uri absolute;
        if (Uri.TryCreate(url, UriKind.Absolute, out absolute))
        {
            return (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps)
                && string.Equals(absolute.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }

        return false;
    }

    protected void AccountSetupErrorMessage_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // Every call marks this validator as failed.
        args.IsValid = false;
    }
}
