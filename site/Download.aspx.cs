/*
 * Sends a stored download item to the browser as an attachment. Page_Load reads the item path from
 * session under "DownloadItem", clears it and hands it to StreamContent. StreamContent opens a
 * file or folder stream through the server file system and copies it to the response in 64 KB
 * chunks. It takes the MIME type and, for quick-link sessions, the file name from session. When no
 * data was sent, Page_Load writes an empty HTML page instead.
 */
using System;
using System.Web;
using System.Web.UI;
using SRT.Titan.Interop;

public partial class Download : SRTPage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Returns true once a stream was opened, copied and closed; an empty path, a missing element,
    /// an error result or an exception (logged) gives false, which makes Page_Load write its
    /// fallback page.
    /// </summary>
    protected bool StreamContent(string path)
    {
        bool recvData = false;
        try
        {
            if (!string.IsNullOrEmpty(path))
            {
                SRT.Titan.Interop.FileSystem fs = base.SRTServer.CreateFileSystem();
                ServerAPIResult result = null;
                //open file and get a stream back
                if (base.GetSessionIsQuickLink())
                {
                    result = fs.OpenFileStream(base.SRTSession, path, 0, 0L);
                }
                else
                {
                    // A null element leaves result null, so nothing is opened and the method
                    // returns false.
                    FileElement elt = RemoteContentProvider.GetFileElement(this, path);
                    if (elt != null)
                    {
                        // Behavior is tested as a bit flag: items with the folder bit get a folder
                        // stream, and all other items are opened as files.
                        if ((elt.Behavior & FileElement.folderBehavior) == FileElement.folderBehavior)
                        {
                            result = fs.OpenFolderStream(base.SRTSession, path);
                        }
                        else
                        {
                            result = fs.OpenFileStream(base.SRTSession, path, 0, 0L);
                        }
                    }
                }
                
                // Error code 5012 ends the session and redirects to logon; passing false to
                // Redirect keeps the request running, so Page_Load still writes its fallback body
                // after the redirect headers.
                if (result != null && result.ErrorCode == 5012)
                {
                    base.CleanupSession();
                    Response.Redirect("~/Logon.aspx", false);
                    return false;
                }
                if (result != null && result.ErrorCode == 0 && result.Result != null)
                {
                    SRTStream stream = result.Result as SRTStream;
                    if (stream != null)
                    {
                        string name = stream.Name;
                        string originalFileName = (string)Session["DownloadOriginalFile"];
                        if (string.IsNullOrEmpty(originalFileName))
                        {
                            originalFileName = "";
                        }
                        // Quick-link sessions replace the stream's own name with the session's
                        // original file name, which may be empty.
                        if (base.GetSessionIsQuickLink())
                        {
                            name = originalFileName;
                        }
                        Response.ContentType = (string)Session["DownloadMimeType"];
                        if (string.IsNullOrEmpty(Response.ContentType))
                        {
                            Response.ContentType = "";
                        }
                        // fileName keeps the raw name for the escaped header forms, while name
                        // becomes the UrlPathEncode form used only for Safari.
                        string fileName = name;
                        name = HttpUtility.UrlPathEncode(name);
                        if (string.IsNullOrEmpty(name))
                        {
                            name = "";
                        }
                        String contentDisposition;
                        //IE7/8 get an escaped file name
                        if (Request.Browser.Browser == "IE" && (Request.Browser.Version == "7.0" || Request.Browser.Version == "8.0"))
                        {
                            contentDisposition = "attachment; filename=" + Uri.EscapeDataString(fileName);
                        }
                        else
                        {
                            if (Request.Browser.Browser.Contains("Safari"))
                            {
                                contentDisposition = "attachment; filename=" + name;
                            }
                            else
                            {
                                contentDisposition = "attachment; filename*=UTF-8''" + Uri.EscapeDataString(fileName);
                            }
                        }

                        Response.AppendHeader("Content-Disposition", contentDisposition);
                        try
                        {
                            // Sends the headers before the body; a failure here is only logged and
                            // copying still goes ahead.
                            Response.Flush();
                        }
                        catch
                        {
                            base.SRTServer.LogException("Response.Flush exception #1 in StreamContent");
                        }
                        int bufferSize = 64 * 1024; // 64 KB
                        byte[] buffer = new byte[bufferSize];
                        // Starts at 1 so the loop is entered; it stops when Read returns 0 or the
                        // client disconnects.
                        int amtRead = 1;
                        try
                        {
                            if (buffer != null)
                            {
                                while (amtRead > 0 && Response.IsClientConnected)
                                {
                                    amtRead = stream.Read(buffer.Length, buffer);
                                    if (amtRead > 0)
                                    {
                                        // A full chunk is written as is, but a short one is copied
                                        // to an exact-size array so stale bytes from the previous
                                        // read aren't sent: a 100,000-byte file goes out as 65,536
                                        // and then 34,464 bytes.
                                        if (amtRead == bufferSize)
                                        {
                                            Response.BinaryWrite(buffer);
                                        }
                                        else
                                        {
                                            byte[] destBuffer = new byte[amtRead];
                                            if (destBuffer != null)
                                            {
                                                Array.Copy(buffer, destBuffer, amtRead);
                                                Response.BinaryWrite(destBuffer);
                                            }
                                        }
                                        try
                                        {
                                            // Flushing after each chunk pushes data out as it is
                                            // read; a failed flush ends the loop.
                                            Response.Flush();
                                        }
                                        catch
                                        {
                                            base.SRTServer.LogException("Response.Flush exception #2 in StreamContent");
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            //connection closed by client?
                        }
                        // Runs even when the loop stopped early, so a partial transfer still
                        // returns true.
                        stream.Close(1);
                        recvData = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            base.LogException(ex);
        }
        return recvData;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Cleared right after reading so the same item isn't streamed again by a later
            // request.
            string downloadItem = (string)Session["DownloadItem"];
            Session["DownloadItem"] = null;
            // Clear drops any output written so far, so the response carries only the streamed
            // content or the fallback page.
            Response.BufferOutput = true;
            Response.Clear();

            bool recvData = false;
            if (!string.IsNullOrEmpty(downloadItem))
            {
                recvData = StreamContent(downloadItem);
            }
            if (!recvData)
            {
                Response.ContentType = "text/html";
                Response.Write("<html></html>");
            }
            
            // Skips the remaining application pipeline events and goes straight to EndRequest.
            System.Web.HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
        catch (Exception ex)
        {
            base.LogException(ex);
        }
    }
}
