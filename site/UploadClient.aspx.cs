/*
 * Builds an absolute link to UploadFiles.aspx from the "parent" query value and writes it into the
 * value attribute of whichever uploadId controls exist on the page. If no link can be built, the
 * dialog is closed. Cancel adds a client script call before closing. Exceptions are logged and not
 * rethrown.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Caching;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class UploadClient : SRTPage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.Label InjectScript;
    protected System.Web.UI.HtmlControls.HtmlGenericControl uploadId1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl uploadId2;
    protected System.Web.UI.WebControls.Button Close;
    protected System.Web.UI.WebControls.Label ErrorMessage;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected new DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
    protected new ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)this.Context.ApplicationInstance; } }

    protected void Page_Load(object sender, EventArgs e)
    {
	    try
	    {
		    // Populate the current directory to all form elements with the id containing uploadId
		    string uploadUrl = GetUploadUrl(Request.QueryString["parent"]);
		    if (uploadUrl != null)
		    {
			    // Each lookup may return null, and those controls are skipped. A found control
			    // that is not an HtmlControl makes the cast throw, which the catch below logs.
			    HtmlControl ctrl = (HtmlControl)this.FindControl("uploadId");
			    if (ctrl != null)
			    {
				    ctrl.Attributes["value"] = uploadUrl;
			    }

			    ctrl = (HtmlControl)this.FindControl("uploadId1");
			    if( ctrl != null) 
			    {
				    ctrl.Attributes["value"] = uploadUrl;
			    }

			    ctrl = (HtmlControl)this.FindControl("uploadId2");
			    if( ctrl != null) 
			    {
				    ctrl.Attributes["value"] = uploadUrl;
			    }

			    ctrl = (HtmlControl)this.FindControl("uploadId3");
			    if( ctrl != null) 
			    {
				    ctrl.Attributes["value"] = uploadUrl;
			    }
		    }
		    else
		    {
			    // Destination not found, close page
			    CloseDialog(false);
		    }
	    }
	    catch(Exception ex)
	    {
		    LogException(ex);
	    }
    }

    protected override bool RequiresLogon()
    {
        return false;
    }

    protected string GetUploadUrl(string directory)
    {
	    string uploadUrl = null;
	    try
	    {
		    // Directory is url encoded so onload can not resolve it.
		    // We encode it here using the same method as client.
		    if (string.IsNullOrEmpty(directory))
			    return null;

		    directory = this.Server.UrlEncode(directory);

		    // Create link to uploadfile.aspx
		    string query = "path=" + directory + "&session=" + SRTSession;
		    uploadUrl = Request.Url.AbsoluteUri;
		    uploadUrl = uploadUrl.Replace(Request.Url.PathAndQuery, "");
		    uploadUrl += Request.ApplicationPath;
		    // With an application path of "/" the slash is already there; with "/app" one is
		    // added.
		    if (!uploadUrl.EndsWith("/"))
			    uploadUrl += "/";
		    uploadUrl = uploadUrl + "UploadFiles.aspx?" + query;

	    }
	    catch(Exception ex)
	    {
		    // After an exception, the method returns whatever uploadUrl held at that point.
		    LogException(ex);
	    }

	    return uploadUrl;
    }

    protected void Cancel_Click(object sender, EventArgs e)
    {
	    try
	    {
		    // Update request fails if maxRequestLength is exceeded, calling postback
		    ClientScript.RegisterClientScriptBlock(typeof(UploadClient), "forceupdate",
			    "<script>uploadComplete();</script>"); 

		    // Cancel and close dialog
		    CloseDialog(false);
	    }
	    catch(Exception ex)
	    {
		    LogException(ex);
	    }
    }
}
