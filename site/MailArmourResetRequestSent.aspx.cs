using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

public partial class MailArmourResetRequestSent : SRTPage, IRequiresSessionState
{
   /// <summary>
   /// Does nothing on load; this page reads and changes no session value.
   /// </summary>
   protected void Page_Load(object sender, EventArgs e)
   {

   }

   // this method tells this page not to require a user to be logged in to
   // access it
   protected override bool RequiresLogon() { return false; }
}
