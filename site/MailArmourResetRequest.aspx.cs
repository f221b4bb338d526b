#pragma warning disable 1591

/// <summary>
/// MailArmourResetRequest class.
/// </summary>
public class MailArmourResetRequest : global::SRTPage, global::System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Head1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    /// <summary>
    /// StyleSheet1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::StyleSheetJs StyleSheet1;
    
    /// <summary>
    /// ScriptManager control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.ScriptManager ScriptManager;
    
    /// <summary>
    /// LoginTo control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Localize LoginTo;
    
    /// <summary>
    /// PleaseEnter control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Localize PleaseEnter;
    
    /// <summary>
    /// LabelUserName control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label LabelUserName;
    
    /// <summary>
    /// EmailAddress control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox EmailAddress;
    
    /// <summary>
    /// ResetPasswordBtn control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button ResetPasswordBtn;
    
    /// <summary>
    /// ErrorMessage control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label ErrorMessage;
    
    /// <summary>
    /// form1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// footer1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::Controls_SRTFooterControl footer1;
    
    /// <summary>
    /// Profile property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// First load only. Prefills the address the MailArmour logon page saved. A null value leaves
    /// the box empty and editable; a non-empty one locks it, so the request is made for that
    /// recipient.
    /// </summary>
    protected void Page_Load(object sender, global::System.EventArgs e) {
        if (!IsPostBack) {
            ErrorMessage.Visible = false;
            EmailAddress.Focus();
            string emailTo = (string)Session["EmailTo"];
            EmailAddress.Text = emailTo;
            if (!string.IsNullOrEmpty(emailTo)) {
                EmailAddress.Enabled = false;
            }
        }
    }
    
    protected override bool RequiresLogon() {
        return false;
    }
    
    protected void ResetPasswordBtn_Click(object sender, global::System.EventArgs e) {
        try {
            // Fetched before the request so its error text can be shown for a nonzero result.
            global::SRT.Titan.Interop.IServer server = SRTServer;
            // Zero means the request was accepted, and the visitor moves to the confirmation page.
            // Any other code keeps the visitor on this page with the server's message.
            int result = MailArmourResetPasswordRequest(EmailAddress.Text);
            if (result == 0) {
                Response.Redirect("~/MailArmourResetRequestSent.aspx");
            } else {
                ErrorMessage.Text = server.GetErrorMessage(result);
                ErrorMessage.Enabled = true;
                ErrorMessage.Visible = true;
            }
        } catch (global::System.Exception ex) {
            // Exceptions are only logged; no error message is set.
            LogException(ex);
        }
    }
    
    /// <summary>
    /// Always fails, so this validator marks the page invalid whenever it runs.
    /// </summary>
    protected void LogonErrorMessage_ServerValidate(object source, global::System.Web.UI.WebControls.ServerValidateEventArgs args) {
        args.IsValid = false;
    }
}

#pragma warning restore 1591
