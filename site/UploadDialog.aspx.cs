/*
 * Code-behind for an upload dialog page. On the first request it copies the "parent" and "session"
 * query-string values into hidden fields, and closes the dialog when "parent" is missing or empty.
 * Cancel asks the browser to run uploadComplete() and closes the dialog. Exceptions in both
 * handlers are logged through the base page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;

public partial class UploadDialog : SRTPage, System.Web.SessionState.IRequiresSessionState
{
    protected ScriptManager ScriptManager1;
    protected Label InjectScript;
    protected HiddenField UploadDir;
    protected HiddenField SRTSessionId;
    protected Localize InstructionMsg;
    protected Button cmdSend;
    protected HtmlForm Form1;

    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Runs only on the first request; on postbacks the hidden fields keep their posted
            // values instead of being read from the query string again.
            if (!IsPostBack)
            {
                UploadDir.Value = Request.QueryString["parent"];
                SRTSessionId.Value = Request.QueryString["session"];

                if (string.IsNullOrEmpty(UploadDir.Value))
                {
                    CloseDialog(false);
                }
            }
        }
        catch (Exception x)
        {
            // The exception is logged and not rethrown, so the page still renders.
            base.LogException(x);
        }
    }
    protected void Cancel_Click(object sender, EventArgs e)
    {
        try
        {
            // Adds a script block that calls the client-side uploadComplete() when the response
            // renders, before the dialog is closed.
            ClientScript.RegisterClientScriptBlock(typeof(UploadDialog), "forceupdate", "<script>uploadComplete();</script>");
            CloseDialog(false);
        }
        catch (Exception x)
        {
            base.LogException(x);
        }
    }
    protected void cmdSend_Click(object sender, EventArgs e)
    {

    }
}
