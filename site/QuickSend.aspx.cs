/*
 * Landing page of a QuickSend link. It keeps the link from the query string in the session and
 * signs in with it unless the session already belongs to a quick link. It then shows the file's
 * name, expiry and description from values that sign-in left in the session. The download button
 * names the link as the item to download and starts a client script that reloads the download
 * frame.
 */
using System;
using System.Web.UI.WebControls;

/// <summary>
/// Landing page of a QuickSend link: QuickSend.aspx?QuickLink=id signs in with the link and offers its file
/// </summary>
public class QuickSend : SRTPage, System.Web.SessionState.IRequiresSessionState
{
    protected Label OriginalFileName;
    protected Label ExpiresOn;
    protected Label Description;
    protected Button DownloadButton;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            string link = Request.QueryString["QuickLink"];
            // A request without the parameter keeps the link already stored, so postbacks still
            // know the link.
            if (!String.IsNullOrEmpty(link))
                Session["QuickLink"] = link;

            if (!GetSessionIsQuickLink())
                QuickLinkLogon("", true);

            OriginalFileName.Text = (string)Session["DownloadOriginalFile"];
            ExpiresOn.Text = (string)Session["ExpiresOn"];
            Description.Text = (string)Session["Description"];
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// The page opens without a user sign-in, because the quick link itself signs the session in.
    /// </summary>
    protected override bool RequiresLogon()
    {
        return false;
    }

    protected void DownloadButton_Click(object sender, EventArgs e)
    {
        try
        {
            Session["DownloadMimeType"] = "application/octet-stream";
            // The link, not a path, is what the download page is handed as the item.
            Session["DownloadItem"] = Session["QuickLink"];
            System.Web.UI.ScriptManager.RegisterStartupScript(Page, GetType(), "download", "reloadDownloadFrame();", true);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }
}
