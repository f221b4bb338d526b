/*
 * Handles a password-only logon form. Load hides the error label and focuses the password box. A
 * click passes the password to the base QuickLinkLogon, then either redirects to QuickSend.aspx
 * (or a ReturnUrl that passes IsLocalUrl) or shows the server's error text for the returned code.
 * Both handlers send exceptions to LogException.
 */
using System;
using System.Web.Profile;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using StringWriter = System.IO.StringWriter;
using SRT.Titan.Interop;
 
public class QuickLinkLogon : SRTPage, System.Web.SessionState.IRequiresSessionState 
{
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        try
        {
            LogonErrorMessage.Visible = false;

            PassWord.Focus();   // set the focus to the password textbox control
        }
        catch (Exception Exception)
        {
            LogException(Exception);
        }
    }

	protected void btnLogin_Click(object sender, EventArgs e)
    {
        try
        {
            IServer server = SRTServer;
			 int result = base.QuickLinkLogon(this.PassWord.Text, false);
            // Zero means success; any other code is passed to GetErrorMessage below.
            if (result == 0)
            {
                string returnUrl = "~/QuickSend.aspx";
              
                // The empty check also keeps IsLocalUrl from indexing url[0] on an empty string.
                if ( !string.IsNullOrEmpty(Request["ReturnUrl"]) && IsLocalUrl(Request["ReturnUrl"]) )
                {
                    returnUrl = Request["ReturnUrl"];
                }
                // Passing false lets the page finish without aborting the request thread.
                Response.Redirect(returnUrl,false);
            }
            else
            {
                LogonErrorMessage.Text = server.GetErrorMessage(result);
				LogonErrorMessage.Enabled=true;
                LogonErrorMessage.Visible = true;
            }
        }
        catch (Exception Exception)
        {
            LogException(Exception);
        }
    }

/// <summary>
/// The page is served without a logon, since this is the logon page itself.
/// </summary>
protected override bool RequiresLogon()
    {
        return false;
    }

    private static bool IsLocalUrl(string url)
    {
        foreach (char c in url)
        {
            if (char.IsControl(c) || char.IsWhiteSpace(c))
            {
                return false;
            }
        }
        // Dropping the tilde lets "~/Inbox.aspx" be checked as "/Inbox.aspx".
        if (url.StartsWith("~/"))
        {
            url = url.Substring(1);
        }
        if (url[0] != '/')
        {
            return false;
        }
        // "/" alone and "/a" pass, while "//host" and "/\host" fail, because they would leave the
        // site.
        return url.Length == 1 || (url[1] != '/' && url[1] != '\\');
    }
	

    protected void PassWord_TextChanged(object sender, EventArgs e)
    {
    }
protected StyleSheetJs StyleSheet1;
protected Controls_SRTHeaderControl Header1;
protected Label Label1;
protected TextBox PassWord;
protected Label LogonErrorMessage;
protected Button btnLogin;
protected System.Web.UI.HtmlControls.HtmlForm form1;
protected Controls_SRTFooterControl footer1;
}
