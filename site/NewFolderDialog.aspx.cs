/*
 * Dialog page that creates a folder on the server in two requests. The first GET takes the parent
 * folder from the query string and keeps it in the session, or closes the dialog when there is
 * none. The OK postback joins that parent with the trimmed name and asks the file system to create
 * the folder. It closes the dialog on success and otherwise shows the server's message for the
 * error code. Cancel closes the dialog without creating anything, and every handler logs
 * exceptions instead of letting them escape.
 */
using System;
using System.Web.UI.WebControls;

using SRT.Titan.Interop;

/// <summary>
/// Dialog page that creates a folder in the current folder on the server
/// </summary>
public class NewFolderDialog : SRTPage, System.Web.SessionState.IRequiresSessionState
{
        protected Label InjectScript;
        protected TextBox FolderName;
        protected Label ErrorMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsPostBack)
                {
                    String parent = this.Request.QueryString["parent"];

                    // A dialog opened without a parent has nowhere to create the folder, so it
                    // closes at once, and the session keeps whatever parent it held before.
                    if (String.IsNullOrEmpty(parent))
                        this.CloseDialog(false);
                    else
                        this.Session["NewFolderParent"] = parent;
                }
            }
            catch (Exception Ex)
            {
                LogException(Ex);
            }
        }

        protected override bool IsDialog()
        {
            return true;
        }

        protected void Ok_Click(object sender, EventArgs e)
        {
            try
            {
                // The parent comes from the first GET rather than the form. A postback without
                // that earlier GET finds null here and does nothing.
                String parent = (String)this.Session["NewFolderParent"];
                String name = this.FolderName.Text.Trim();
                // A name of only spaces trims to empty, so the click leaves the dialog open with
                // no message.
                if (parent != null && name.Length > 0)
                {
                    ServerAPIResult result = this.SRTFileSystem.CreateFolder(this.SRTSession, this.ConcatenatePath(parent, name));

                    // Error code 0 means the folder was made; any other code is turned into the
                    // server's message text and shown in the still-open dialog.
                    if (result.ErrorCode == 0)
                        this.CloseDialog(true);
                    else
                        this.ErrorMessage.Text = SRTServer.GetErrorMessage(result.ErrorCode);
                }
            }
            catch (Exception Ex)
            {
                LogException(Ex);
            }
        }

        protected void Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.CloseDialog(false);
            }
            catch (Exception Ex)
            {
                LogException(Ex);
            }
        }
}
