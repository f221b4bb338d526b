/*
 * Takes files posted over HTTP and writes each into a remote file system through a server API,
 * with support for uploads split into sequential partitions. Page_Load reads "session" and "path"
 * from the query string and hands each posted file to SaveFile. SaveFile fills a SaveFileThread
 * with the file, the form fields and the file-system and server objects, then calls DoSaveFile on
 * the same thread. DoSaveFile builds the target path, reads partition fields from the form, and
 * appends the content in 64000-byte chunks. Failures are recorded through SetLastError or logged,
 * never thrown to the caller.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using SRT.Titan.Interop;

public partial class UploadFiles : SRTPage, System.Web.SessionState.IRequiresSessionState
{
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected override bool RequiresLogon()
    {
        return false;
    }

    const int BufferSize = 64000;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // After trimming, a path not starting with "/" becomes null so no file is saved; e.g.
            // " /docs " becomes "/docs", while "docs" is dropped.
            string sSessionID = Request.QueryString["session"];
            string sPath = Request.QueryString["path"];
            if (sPath != null)
            {
                sPath = sPath.Trim();
                if (!sPath.StartsWith("/"))
                {
                    sPath = null;
                }
            }

            // Without both a path and a session the request ends quietly, with no file written and
            // no error set.
            if (!System.String.IsNullOrEmpty(sPath) && !System.String.IsNullOrEmpty(sSessionID))
            {
                System.Web.HttpFileCollection files = Request.Files;
                // Files are saved in posted order, and SaveFile catches its own exceptions, so one
                // failing file does not stop the rest.
                for (int iFileCounter = 0; iFileCounter < files.Count; iFileCounter++)
                {
                    HttpPostedFile file = files[iFileCounter];
                    SaveFile(sPath, sSessionID, file);
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    void SaveFile(string sPath, string sSessionID, HttpPostedFile file)
    {
        try
        {
            SaveFileThread t = new SaveFileThread();
            t.path = sPath;
            t.session = sSessionID;
            t.file = file;
            // The decoded client name may later be replaced by a relativePath form field inside
            // DoSaveFile.
            t.fileName = Server.UrlDecode(file.FileName);
            // The whole form is passed so DoSaveFile can read partitionIndex, partitionCount and
            // relativePath; every file in the request sees the same values.
            t.coll = Request.Form;
            t.SRTFileSystem = SRTFileSystem;
            t.TheServer = GetServer();
            t.DoSaveFile();
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }
}

/// <summary>
/// Holds the inputs for writing one uploaded file; every public field must be set before DoSaveFile
/// is called.
/// </summary>
public class SaveFileThread
{
    const int BufferSize = 64000;
    public string path;
    public string session;
    public string fileName;
    public HttpPostedFile file;
    public System.Collections.Specialized.NameValueCollection coll;
    public FileSystem SRTFileSystem;
    public IServer TheServer;

    public void DoSaveFile()
    {
        try
        {

            string sPath = this.path;

            // Backslashes become slashes before joining; e.g. path "/docs" and name "a\b.txt" give
            // "/docs/a/b.txt".
            fileName = fileName.Replace('\\', '/');
            if (!sPath.EndsWith("/") && !fileName.StartsWith("/"))
                sPath = sPath + "/";
            sPath += fileName;

            //Save the file information on the server
            //First find out the partition range of the file that we are saving
            int partitionIndex = 0;
            // Defaults of index 0 and count 1 describe a whole file sent in one partition. Keys
            // match case-insensitively and only the first value is used. A non-numeric value makes
            // Convert.ToInt32 throw, which the outer catch logs, and nothing is written.
            int partitionCount = 1;
            for (int i = 0; i < coll.AllKeys.Length; i++)
            {
                if (string.Compare(coll.AllKeys[i], "partitionIndex", true) == 0)
                {
                    string[] values = coll.GetValues(coll.AllKeys[i]);
                    partitionIndex = Convert.ToInt32(values[0]);
                }
                if (string.Compare(coll.AllKeys[i], "partitionCount", true) == 0)
                {
                    string[] values = coll.GetValues(coll.AllKeys[i]);
                    partitionCount = Convert.ToInt32(values[0]);
                }
                if (string.Compare(coll.AllKeys[i], "relativePath", true) == 0)
                {
                    string[] values = coll.GetValues(coll.AllKeys[i]);
                    fileName = values[0];
                    fileName = fileName.Replace('\\', '/');
                    // The path is rebuilt from the original base, discarding the join made from
                    // the posted file name.
                    sPath = this.path;
                    if (!sPath.EndsWith("/") && !fileName.StartsWith("/"))
                        sPath = sPath + "/";
                    sPath += fileName;
                }
            }

            //Open the file/writer on server and write file content
            System.IO.Stream ReadStream = file.InputStream;
            ServerAPIResult result;
            // The first partition opens with mode 1, later ones with mode 2.
            if (partitionIndex == 0)
                result = SRTFileSystem.OpenFileStream(session, sPath, 1, ReadStream.Length);
            else
                result = SRTFileSystem.OpenFileStream(session, sPath, 2, ReadStream.Length);

            if (result.ErrorCode == 0)
            {
                SRTStream sWriter = result.Result as SRTStream;
                if (sWriter != null)
                {
                    byte[] inputbuffer = new byte[BufferSize];

                    // Later partitions seek to the end so their bytes follow the earlier ones.
                    if (partitionIndex > 0)
                    {
                        //Seek to the end of file
                        sWriter.Seek(0, (uint)System.IO.SeekOrigin.End);
                    }

                    // A 150000-byte partition is written as 64000, 64000 and 22000 bytes. A zero
                    // read or a write error stops the loop, leaving result holding the failing
                    // code.
                    while (ReadStream.Position < ReadStream.Length)
                    {
                        int read = ReadStream.Read(inputbuffer, 0, BufferSize);
                        if (read <= 0)
                            break;
                        result = sWriter.Write(inputbuffer, (ulong)read);
                        if (result.ErrorCode != 0)
                            break;
                    }
                    if (result.ErrorCode != 0)
                    {
                        if (result.ErrorCode == (int)ServerErrorCode.SER_ErrQuotaExceeded)
                            TheServer.SetLastError(result.ErrorCode, "Quota exceeded");
                        else if (result.ErrorCode == (int)ServerErrorCode.SER_ErrFailedToCreateFile)
                            TheServer.SetLastError(result.ErrorCode, "Can't create file");
                        else
                            TheServer.SetLastError(result.ErrorCode, TheServer.GetErrorMessage(result.ErrorCode));
                        sWriter.Close(1); //rollback-the entire file upload
                        // Deleting by path removes the earlier partitions too, so a failed
                        // partition loses the whole file.
                        SRTFileSystem.DeleteFile(session, sPath);
                    }
                    else
                        sWriter.Close(partitionIndex == (partitionCount - 1) ? 1 : 0);
                }
                // If the open result is not an SRTStream, nothing is written and no error is set.
                ReadStream.Close();
            }
            else
            {
                // An open failure gets the same message mapping as a write failure, with no file
                // to delete.
                if (result.ErrorCode == (int)ServerErrorCode.SER_ErrQuotaExceeded)
                    TheServer.SetLastError(result.ErrorCode, "Quota exceeded");
                else if (result.ErrorCode == (int)ServerErrorCode.SER_ErrFailedToCreateFile)
                    TheServer.SetLastError(result.ErrorCode, "Can't create file");
                else
                    TheServer.SetLastError(result.ErrorCode, TheServer.GetErrorMessage(result.ErrorCode));
            }
        }
        catch (Exception ex)
        {
            // Exceptions are logged through the server and not rethrown, so the page sees no
            // failure.
            TheServer.LogException(ex.ToString());
        }
    }
}
