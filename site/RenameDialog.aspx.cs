using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using SRT.Titan.Interop;

/// <summary>
/// Dialog page that renames a file on the server
/// </summary>
public class RenameDialog : SRTPage, System.Web.SessionState.IRequiresSessionState
{
        /// <summary>
        /// The JavaScript to inject after the page is run
        /// </summary>
        protected System.Web.UI.WebControls.Label InjectScript;

        /// <summary>
        /// Label text for the file name
        /// </summary>
        protected System.Web.UI.WebControls.Label FromLabel;

        /// <summary>
        /// File name
        /// </summary>
        protected System.Web.UI.WebControls.Label From;

        /// <summary>
        /// Label text for the new name
        /// </summary>
        protected System.Web.UI.WebControls.Label ToLabel;

        /// <summary>
        /// The new name of the file
        /// </summary>
        protected System.Web.UI.WebControls.TextBox RenameTo;

        /// <summary>
        /// Rename button
        /// </summary>
        protected System.Web.UI.WebControls.Button Ok;

        /// <summary>
        /// Cancel button
        /// </summary>
        protected System.Web.UI.WebControls.Button Cancel;

        /// <summary>
        /// Error message text area
        /// </summary>
        protected System.Web.UI.WebControls.Label ErrorMessage;

        /// <summary>
        /// The page form
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Gets the Profile property.
        /// </summary>
        /// <value>The Profile property.</value>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }



        /// <summary>
        /// Gets the application instance.
        /// </summary>
        /// <value>
        /// The application instance.
        /// </value>
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Page load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsPostBack)
                {
                    // Done only on first load. The full path is kept in session and only its last
                    // segment is shown.
                    String FileName = this.Request.QueryString["src"];

                    // An empty src closes the dialog with false and stores nothing.
                    if (String.IsNullOrEmpty(FileName))
                    {
                        this.CloseDialog(false);
                    }
                    else
                    {
                        // With no slash, LastIndexOf gives -1 and the whole name is shown;
                        // "dir/a.txt" shows "a.txt". The name is encoded because it comes from the
                        // query string.
                        int iLastSlash = FileName.LastIndexOf('/');
                        this.From.Text = HttpUtility.HtmlEncode(FileName.Substring(iLastSlash + 1));

                        // Ok_Click builds the target from this stored path, so it must keep its
                        // folder part.
                        this.Session["RenameOrigin"] = FileName;
                    }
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


        /// <summary>
        /// Handles the Click event of the Ok control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Ok_Click(object sender, EventArgs e)
        {
            try
            {
                String origin = (String)this.Session["RenameOrigin"];
                // A whitespace-only new name does nothing and leaves the dialog open with no
                // message.
                if (origin != null && !String.IsNullOrEmpty(RenameTo.Text.Trim()))
                {
                    String to = this.RenameTo.Text.Trim();

                    // The new name goes into the original's folder, split on "/" the same way
                    // Page_Load does. For example, "/docs/a.txt" renamed to "b.txt" gives
                    // "/docs/b.txt", and a path with no slash gives just "b.txt".
                    int iLastSlash = origin.LastIndexOf('/');
                    to = origin.Substring(0, iLastSlash + 1) + to;

                    FileSystem fileSystem = this.SRTServer.CreateFileSystem();
                    ServerAPIResult result = fileSystem.RenameFile(this.SRTSession, origin, to);

                    // Error code 0 closes the dialog with true. Any other code shows the server's
                    // message and keeps the dialog open.
                    if (result.ErrorCode == 0)
                    {
                        this.CloseDialog(true);
                    }
                    else
                    {
                        this.ErrorMessage.Text = SRTServer.GetErrorMessage(result.ErrorCode);
                    }
                }
            }
            catch (Exception Ex)
            {
                LogException(Ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the Cancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel closes with false, as an empty src does in Page_Load. Only a successful
                // rename passes true.
                this.CloseDialog(false);
            }
            catch (Exception Ex)
            {
                LogException(Ex);
            }
        }
}
