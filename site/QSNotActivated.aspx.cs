using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class QSNotActivated : SRTPage, System.Web.SessionState.IRequiresSessionState
{
    #region - Events -

    protected void Page_Load(object sender, EventArgs e)
    {
        // Connection failures are only logged and not rethrown, so the page still renders when the
        // server cannot be reached.
        try
        {
            //(just making a server connection, will throw an exception if not connected)
            object isConnected = SRTServer;
            
        }
        catch (Exception ex)
        {
            //log any errors
            LogException(ex);
        }
    }
	/// <summary>
	/// Always returns false for this page.
	/// </summary>
	protected override Boolean RequiresLogon()
	{
		return false;
 	}

    #endregion
}
