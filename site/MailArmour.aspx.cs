/*
 * Runs the sign-in page for a recipient tied to a MailArmour id. On the first load it calls
 * MailArmourSetIDInSession and then GetMailArmourEmailTo, which reads Session["MailArmourID"].
 * GetMailArmourEmailTo opens a file-system session under that id, reads the recipient's EmailTo
 * and Initialized properties and logs off. When an address is found, it prefills and locks the
 * address box, and it redirects accounts not yet set up. The logon button calls MailArmourLogon,
 * then redirects on success or shows the server's message for the error code, and exceptions go to
 * LogException.
 */
#pragma warning disable 1591

using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Logon page for MailArmour recipients.
/// </summary>
public class MailArmour : SRTPage, System.Web.SessionState.IRequiresSessionState {

    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::StyleSheetJs StyleSheet1;
    protected global::Controls_SRTHeaderControl Header1;
    protected global::System.Web.UI.ScriptManager ScriptManager;
    protected global::System.Web.UI.WebControls.Localize LoginTo;
    protected global::System.Web.UI.WebControls.Localize PleaseEnter;
    protected global::System.Web.UI.WebControls.HyperLink HyperlinkNewAccount;
    protected global::System.Web.UI.WebControls.Label LabelUserName;
    protected global::System.Web.UI.WebControls.TextBox EmailAddress;
    protected global::System.Web.UI.WebControls.HyperLink HyperLinkPasswordReset;
    protected global::System.Web.UI.WebControls.Label LabelUserPassword;
    protected global::System.Web.UI.WebControls.TextBox UserPassword;
    protected global::System.Web.UI.WebControls.Button LogonBtn;
    protected global::System.Web.UI.WebControls.Label LogonErrorMessage;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::Controls_SRTFooterControl footer1;

    /// <summary>
    /// Profile property.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    public MailArmour() {
    }

    protected void Page_Load(object sender, EventArgs e) {
        // Runs only on the first request, so post-backs keep what the user typed and the controls'
        // state.
        if (!IsPostBack) {
            LogonErrorMessage.Visible = false;
            EmailAddress.Focus();
            // Called before GetMailArmourEmailTo, which depends on Session["MailArmourID"].
            MailArmourSetIDInSession();
            GetMailArmourEmailTo();
        }
    }

    /// <summary>
    /// Overrides the base check so visitors who have not signed in can open this page.
    /// </summary>
    protected override bool RequiresLogon() {
        return false;
    }

    protected void LogonBtn_Click(object sender, EventArgs e) {
        try {
            SRT.Titan.Interop.IServer server = SRTServer;
            // A result of 0 means success, and any other value is an error code that the server
            // turns into text below.
            int result = MailArmourLogon(EmailAddress.Text, UserPassword.Text, false);
            if (result == 0) {
                string target = "~/MailArmourMessage.aspx";
                if (!string.IsNullOrEmpty(Request["ReturnUrl"])) {
                    string returnUrl = Request["ReturnUrl"];
                    if (returnUrl.StartsWith("~/") || (returnUrl.StartsWith("/") && !returnUrl.StartsWith("//") && !returnUrl.StartsWith("/\\"))) {
                        target = returnUrl;
                    }
                }
                Response.Redirect(target);
            } else {
                LogonErrorMessage.Text = server.GetErrorMessage(result);
                LogonErrorMessage.Enabled = true;
                LogonErrorMessage.Visible = true;
            }
        } catch (Exception ex) {
            LogException(ex);
        }
    }

    protected void GetMailArmourEmailTo() {
        try {
            SRT.Titan.Interop.FileSystem fileSystem = SRTServer.CreateFileSystem();
            string mailArmourId = (string)Session["MailArmourID"];
            string sessionId;
            // Signs in with the MailArmour id and empty middle arguments. A non-zero ErrorCode
            // means the id is not usable.
            SRT.Titan.Interop.IServerAPIResult apiResult = fileSystem.Logon(mailArmourId, "", "", "MailArmour");
            if (apiResult.ErrorCode != 0) {
                // This overload ends the response here, so no file-system session was opened that
                // would need Logoff.
                Response.Redirect("~/MailArmourInvalid.aspx");
            } else {
                sessionId = apiResult.Result as string;
                if (fileSystem != null) {
                    apiResult = fileSystem.GetProperties(sessionId, mailArmourId, "MailArmourEmailTo");
                    if (apiResult.ErrorCode == 0) {
                        SRT.Titan.Interop.DataRecord record = apiResult.Result as SRT.Titan.Interop.DataRecord;
                        // An empty EmailTo leaves the address box editable and skips the setup
                        // check.
                        string emailTo = (string)record["EmailTo"];
                        string initialized = (string)record["Initialized"];
                        Session["EmailTo"] = emailTo;
                        if (emailTo != "") {
                            EmailAddress.Text = emailTo;
                            EmailAddress.Enabled = false;
                            UserPassword.Focus();
                            // Passing false to Redirect lets execution continue, so Logoff below
                            // still closes the session.
                            if (initialized == "0") {
                                Response.Redirect("~/MailArmourAccountSetup.aspx", false);
                            }
                        }
                    } else {
                        Response.Redirect("~/MailArmourInvalid.aspx", false);
                    }
                    fileSystem.Logoff(sessionId);
                }
            }
        } catch (Exception ex) {
            LogException(ex);
        }
    }

    protected void LogonErrorMessage_ServerValidate(object source, ServerValidateEventArgs args) {
        // Marks the input invalid every time this validator runs.
        args.IsValid = false;
    }
}

#pragma warning restore 1591
