/*
 * Renders a web page for one MailArmour message whose id is held in session. Page_Load calls
 * GetMailArmourInfo, which fetches the message's properties from the file system service, fills
 * the header labels, builds the attachment table and stores the subject and format in fields.
 * Page_Load then uses those fields to choose how the body is shown. The body and each attachment
 * are served by a REST endpoint whose URLs carry the message id and the current SRT session token.
 * The download button stages values in session and triggers a client-side frame reload.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using SRT.Titan.Interop;
using System.Xml.Xsl;

public class MailArmourMessage : SRTPage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlHead Head1;
    protected Telerik.Web.UI.RadCodeBlock RadCodeBlock1;
    protected StyleSheetJs StyleSheet1;
    protected System.Web.UI.ScriptManager ScriptManager;
    protected Controls_SRTHeaderControl Header1;
    protected Label MailArmourError;
    protected Label EmailSubject;
    protected Label EmailFrom;
    protected Label EmailTo;
    protected Label EmailSent;
    protected Label EmailExpires;
    protected Button DownloadButton;
    protected HtmlGenericControl RTFSection;
    protected HtmlGenericControl emailMessage;
    protected HtmlTable attachTable;
    protected HtmlGenericControl Attachments;
    protected HtmlForm form1;
    protected Controls_SRTFooterControl Footer1;

    // define the Profile
    protected new System.Web.Profile.DefaultProfile  Profile { get { return (System.Web.Profile.DefaultProfile) this.Context.Profile; } } 
    // define the ApplicationInstance
    protected new ASP.global_asax ApplicationInstance { get { return (ASP.global_asax) this.Context.ApplicationInstance; } } 
    /// <summary>
    /// Set only by GetMailArmourInfo and read by Page_Load afterwards. Both stay null if the lookup
    /// fails, and a null format then falls through to the html branch with the RTF section hidden.
    /// </summary>
    private string sEmailSubject;
    private string sEmailFormat  ;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            String MailArmourId = (String) Session["MailArmourID"];
            MailArmourError.Visible = false;
            // Must run before the format checks below because it fills sEmailSubject and
            // sEmailFormat. Its own catch handles its exceptions, so this call does not throw.
            GetMailArmourInfo();
            EmailSubject.Text = HttpUtility.HtmlEncode(sEmailSubject);
            // rtf shows only RTFSection and hides the body frame. txt and every other value, null
            // included, hide RTFSection and point emailMessage at the body URL, with txt asking
            // for text and the rest for html.
            if (sEmailFormat != "rtf")
            {
                RTFSection.Visible = false;
            }
            if (sEmailFormat == "txt")
            {
                // Query values are wrapped in double quotes, and the current SRT session token is
                // appended to the URL.
                this.emailMessage.Attributes["src"] = "/rest/adhoc.MailArmour/" + MailArmourId + "?filetype=\"emailbody\"&emailformat=\"txt\"&SRTSession=" + GetSRTSession();
            }
            else if (sEmailFormat == "rtf")
            {
                emailMessage.Visible = false;
            }
            else
            {
                this.emailMessage.Attributes["src"] = "/rest/adhoc.MailArmour/" + MailArmourId + "?filetype=\"emailbody\"&emailformat=\"html\"&SRTSession=" + GetSRTSession();
            } 

        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }


    protected void GetMailArmourInfo()
    {
        try
        {
            FileSystem FS = SRTServer.CreateFileSystem();
            if (FS != null)
            {
                string MailArmourId = (string)Session["MailArmourID"];
                // A nonzero ErrorCode leaves the labels unset without showing MailArmourError;
                // only a thrown exception shows it.
                IServerAPIResult FSResult = FS.GetProperties(SRTSession, MailArmourId, "MailArmour");
                if (FSResult.ErrorCode == 0)
                {

                    DataRecord r = FSResult.Result as DataRecord;
                    EmailExpires.Text = (string)r["Expires"];
                    EmailSent.Text = (string)r["EmailDate"];
                    // The recipient comes from session, not from the record.
                    EmailTo.Text = (string)Session["EmailTo"];
                    EmailFrom.Text = HttpUtility.HtmlEncode((string)r["SenderName"]
                        + " ["
                        + (string)r["EmailFrom"]
                        + "]");
                    sEmailSubject = (string)r["EmailSubject"];
                    sEmailFormat = (string)r["EmailFormat"];

                // update the attachment table if it exists
                    string attachments = (string)r["Attachments"];
                    if (attachments != null && attachments.Length > 0)
                    {
                        // Attachments arrive as a flat pipe-separated list with four fields per
                        // attachment. For fields f0|f1|f2|f3, the loop uses f0 as the link text,
                        // f1 as the attachment id, f2 as the middle cell's text and f3 as the
                        // filename parameter.
                        string[] attachList = attachments.Split('|');
                        // we have em so loop thru em.
                        // write them out to the table
                        int i = 0;
                        // Each pass advances i by four in total: +2 after the reads, +1 when
                        // reading the middle cell and +1 at the end, so the first attachment moves
                        // i from 0 to 4. A list whose length is not a multiple of four makes an
                        // index run past the end; the catch below then logs the exception and
                        // shows MailArmourError, keeping the rows already added.
                        while (i < attachList.Length)
                        {
                            HtmlTableRow tr = new HtmlTableRow();
                            // These reads happen before i moves, so i+1 and i+3 are offsets from
                            // the attachment's first field.
                            String sAttachid = attachList[i + 1];
                            String sOpenWinName = attachList[i + 3];
                            string fileName = attachList[i];
                            i = i + 2;
                            string mailarmour_attach = "/rest/adhoc.MailArmour/" + MailArmourId + "?filetype=\"attachment\"&SRTSession=" + GetSRTSession();
                            string hrefopen = mailarmour_attach + "&attachmentid=\"" + sAttachid + "\"&filename=\"";
                            hrefopen += sOpenWinName;
                            hrefopen += "\"";
                            // The Open and Save links share one URL and differ only in the action
                            // parameter.
                            string hrefopennow = hrefopen + "&action=\"open\"";
                            string hrefsave = hrefopen + "&action=\"download\"";


                            HtmlTableCell c1 = new HtmlTableCell();
                            // The URL and the file name are HTML-encoded because they go into the
                            // cell as raw markup. The middle cell uses InnerText, which encodes
                            // its text itself.
                            c1.InnerHtml =
                                "<a href='" + HttpUtility.HtmlEncode(hrefopennow) + "'>" + HttpUtility.HtmlEncode(fileName) + "</a>";
                            tr.Cells.Add(c1);
                            HtmlTableCell c2 = new HtmlTableCell();
                            c2.InnerText = attachList[i++];
                            tr.Cells.Add(c2);
                            HtmlTableCell c3 = new HtmlTableCell();
                            c3.InnerHtml =
                                "<a href='" + HttpUtility.HtmlEncode(hrefsave) + "'>Save</a> or <a href='" + HttpUtility.HtmlEncode(hrefopennow) + "'>Open</a>";
                            tr.Cells.Add(c3);
                            attachTable.Rows.Add(tr);
                            i++;
                        }
                    }
                    else
                    {
                        Attachments.Visible = false;
                    }

                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
            MailArmourError.Visible = true;
        }
    }


    protected void DownloadButton_Click(object sender, EventArgs e)
    {
        try
        {
            // Stages the QuickLink item in session for a generic binary download. The startup
            // script runs reloadDownloadFrame on the client after this postback renders.
            Session["DownloadMimeType"] = "application/octet-stream";
            Session["DownloadItem"] = Session["QuickLink"];
            System.Web.UI.ScriptManager.RegisterStartupScript(Page, GetType(), "download",
                "reloadDownloadFrame();", true);

        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }
    /// <summary>
    /// Returns false to the base page's logon check.
    /// </summary>
    protected override bool RequiresLogon() { return false; }



    protected void btnOpenFile_Click(object sender, System.EventArgs e)
    {

    }
}
