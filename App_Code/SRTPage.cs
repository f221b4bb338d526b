/*
 * Base class for the site's pages. It finds the server through the current request's worker
 * request, falling back to a TestServer, and keeps the server's session token in the ASP.NET
 * Session under "SRTCookie". Page_Init checks that token and sends pages that need a logon to
 * Logon.aspx, or tells a dialog page's client script to close. The QuickLink and MailArmour logon
 * helpers call the server, store the returned token and route each error code to its own page.
 * Connection, server and file system objects are created lazily and cached for the life of the
 * page instance.
 */
using System;
using System.Collections.Generic;
using System.Web.SessionState;
using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SRT.Titan.Interop;
using SRT.Titan.Hosting;


public class SRTPage : System.Web.UI.Page
{
    /// <summary>
    /// These storage mode flags share names and values with the COM STGM constants. STGM_DIRECT,
    /// STGM_READ and STGM_FAILIFTHERE are zero, so they mean the absence of a bit and cannot be
    /// detected with a mask.
    /// </summary>
    public const int STGM_DIRECT = 0x00000000;
    public const int STGM_TRANSACTED = 0x00010000;
    public const int STGM_SIMPLE = 0x08000000;
    public const int STGM_READ = 0x00000000;
    public const int STGM_WRITE = 0x00000001;
    public const int STGM_READWRITE = 0x00000002;
    public const int STGM_SHARE_DENY_NONE = 0x00000040;
    public const int STGM_SHARE_DENY_READ = 0x00000030;
    public const int STGM_SHARE_DENY_WRITE = 0x00000020;
    public const int STGM_SHARE_EXCLUSIVE = 0x00000010;
    public const int STGM_PRIORITY = 0x00040000;
    public const int STGM_DELETEONRELEASE = 0x04000000;
    public const int STGM_NOSCRATCH = 0x00100000;
    public const int STGM_CREATE = 0x00001000;
    public const int STGM_CONVERT = 0x00020000;
    public const int STGM_FAILIFTHERE = 0x00000000;
    public const int STGM_NOSNAPSHOT = 0x00200000;
    public const int STGM_DIRECT_SWMR = 0x00400000;

    /// <summary>
    /// These are the seek origins: from the start, from the current position and from the end.
    /// </summary>
    public const int STREAM_SEEK_SET = 0x00000000;
    public const int STREAM_SEEK_CUR = 0x00000001;
    public const int STREAM_SEEK_END = 0x00000002;

    /// <summary>
    /// When true, GetServer may fall back to a TestServer if no connection is found, and it then
    /// sets _usingService to false.
    /// </summary>
    protected bool _testServerAllowed = true;
    protected bool _usingService = true;
    private ConnectionContext mHttpContext;
    private IServer mServer;
    private FileSystem _fileSystem;

    /// <summary>
    /// Adds an X-UA-Compatible meta tag asking Internet Explorer to render in IE8 mode. The tag is
    /// inserted at index 0 so it precedes the other header controls, and pages without a
    /// server-side header skip it.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
      try
      {
        HtmlMeta meta = new HtmlMeta();
        meta.HttpEquiv = "X-UA-Compatible";
        meta.Content = "IE=8";

        if (this.Page.Header != null && this.Page.Header.Controls != null)
            this.Page.Header.Controls.AddAt(0, meta);
      }
      catch(Exception){ }

      base.OnPreRender(e);
    }
    /// <summary>
    /// Resolved once per page from the active worker request; while it stays null, each read tries
    /// again.
    /// </summary>
    protected ConnectionContext SRTConnection
    {
        get
        {
            try
            {
                if(mHttpContext == null)
                    mHttpContext = GetActiveConnection();
            }
            catch (Exception)
            {
            }

            return mHttpContext;
        }
    }
    /// <summary>
    /// Cached after the first non-null result of GetServer, so a TestServer fallback, once chosen,
    /// is kept for the whole page.
    /// </summary>
    public IServer SRTServer
    {
        get
        {
            try
            {
                if(mServer == null)
                    mServer = GetServer();
            }
            catch (Exception)
            {
            }

            return mServer;
        }
    }
    /// <summary>
    /// Created on first read from SRTServer. A failure is logged and null returned, and the next
    /// read retries.
    /// </summary>
    public SRT.Titan.Interop.FileSystem SRTFileSystem
    {
        get
        {
            try
            {
                if (_fileSystem == null)
                    _fileSystem = SRTServer.CreateFileSystem();
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return _fileSystem;
        }
    }

    /// <summary>
    /// Pages that can be shown without a logon override this to return false, which turns off the
    /// check in ValidatePageSession.
    /// </summary>
    protected virtual bool RequiresLogon() { return true; }

    /// <summary>
    /// Dialog pages override this to return true; on a missing session they get a client script
    /// instead of a redirect.
    /// </summary>
    protected virtual bool IsDialog() { return false; }

    /// <summary>
    /// Any failure while logging is swallowed, so a failing log call does not throw back into the
    /// caller's own catch block.
    /// </summary>
    protected void LogException(Exception e)
    {
        try
        {
            SRTServer.LogException(e.ToString());
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Passing false lets the page keep running after the redirect is set; dialog pages are left
    /// alone.
    /// </summary>
    protected void RedirectToLogin()
    {
      try
      {
        if (!IsDialog())
          Response.Redirect("~/Logon.aspx?ReturnUrl=" + Request.ServerVariables["PATH_INFO"], false);
      }
      catch (Exception e)
      {
        LogException(e);
      }
    }
    /// <summary>
    /// Acts only when the page requires a logon and no token is stored. Non-dialog pages redirect
    /// to Logon.aspx with the current path as ReturnUrl. Passing true ends the response by raising
    /// ThreadAbortException, which is rethrown so it is not logged as a failure.
    /// </summary>
    private void ValidatePageSession()
    {
        try
        {
            if (RequiresLogon() && string.IsNullOrEmpty(GetSRTSession()))
            {
                if (!IsDialog())
                    Response.Redirect("~/Logon.aspx?ReturnUrl=" + Request.ServerVariables["PATH_INFO"], true);
                else
                    CloseDialogAndRedirectToLogin();
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception e)
        {
            LogException(e);
        }
    }
    protected void Page_Init(object sender, EventArgs e)
    {
        try
        {
            ValidatePageSession();
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Returns the current request's worker request only when it is an SRTWorkerRequest. With no
    /// HttpContext or any other worker type the result is null, because the thrown exception is
    /// caught below.
    /// </summary>
    public static SRTWorkerRequest GetWorkerRequest()
    {
        SRTWorkerRequest wr = null;

        try
        {
            IServiceProvider isp = HttpContext.Current;

            if (isp != null)
            {
                HttpWorkerRequest hreq = isp.GetService(typeof(HttpWorkerRequest)) as HttpWorkerRequest;
                wr = hreq as SRTWorkerRequest;

                if (wr == null)
                    throw new Exception("GetWorkerRequest() couldn't get an SRTWorkerRequest based object.");
            }
        }
        catch (Exception)
        {
        }

        return wr;
    }

    /// <summary>
    /// Unlike SRTServer, this does not cache: each call returns the connection's server or a new
    /// TestServer.
    /// </summary>
    public IServer GetServer()
    {
        IServer server = null;
        try
        {
            if (SRTConnection != null)
            {
                server = SRTConnection.Server;
            }
            else if (_testServerAllowed)
            {
                // no connection, we allow a testserver to be used
                server = new TestServer();
                _usingService = false;
            }
        }
        catch (Exception) { }

        return server;
    }


    /// <summary>
    /// Relies on a Label with ID "InjectScript" on the page; without one, nothing is emitted.
    /// </summary>
    protected virtual void CloseDialogAndRedirectToLogin()
    {
        try
        {
            Label script = this.Page.FindControl("InjectScript") as Label;

            if (script != null)
                script.Text = "<script>onInvalidDialogSession();</script>";
        }
        catch (Exception e)
        {
            LogException(e);
        }
    }

    /// <summary>
    /// When refresh is true, the emitted script closes the dialog and reloads the parent page; when
    /// false, it only closes the dialog.
    /// </summary>
    protected virtual void CloseDialog(bool refresh)
    {
        try
        {
            Label script = this.Page.FindControl("InjectScript") as Label;

            if (script != null)
            {
                if (refresh)
                    script.Text = "<script>CloseAndRefreshParentPage();</script>";
                else
                    script.Text = "<script>CloseRadDialog();</script>";
            }
        }
        catch (Exception e)
        {
            LogException(e);
        }
    }

    /// <summary>
	/// Obtains true/false for whether current user is using a QuickSend Link
	/// </summary>
	/// <returns>True if connection is a QuickSend Link connection.</returns>
	public bool GetSessionIsQuickLink()
	{
		bool bRet = false;

		try
		{
		  // Only the string "1" counts as true. A missing key gives false, and a non-string value
		  // is logged and gives false.
		  string _strValue = (string)Session["IsQuickLink"];

		  if(!String.IsNullOrEmpty(_strValue))
		  {
			bRet = (_strValue == "1");
		  }
		}
		catch(Exception e)
		{
		  LogException(e);
		}

		return bRet;
	}

	/// <summary>
	/// Returns the stored server token, with null turned into an empty string so callers never
	/// receive null.
	/// </summary>
	public string GetSRTSession()
    {
        string _session = "";

        try
        {
          _session = (string) Session["SRTCookie"];

          if(string.IsNullOrEmpty(_session))
            _session = "";

        }
        catch (Exception e)
        {
            LogException(e);
        }

        return _session;
    }
    /// <summary>
    /// Each read runs ValidatePageSession first. Reading this on a page that requires a logon with
    /// no stored token therefore starts the logon redirect.
    /// </summary>
    public string SRTSession
    {
        get
        {
            string _session = "";

            try
            {
                ValidatePageSession();

                _session = GetSRTSession();
            }
            catch (Exception e)
            {
                LogException(e);
            }

            return _session;

        }

        set { Session["SRTCookie"] = value; }
   }

    /// <summary>
    /// The url is a format string whose {0} becomes the page Theme, e.g.
    /// "~/App_Themes/{0}/logo.gif" with Theme "Blue" gives "~/App_Themes/Blue/logo.gif". A
    /// malformed format is logged and an empty string returned.
    /// </summary>
    public string GetThemedUrl(string url)
    {
        string hash = "";

        try
        {
            hash = string.Format(url, Theme);
        }
        catch (Exception e)
        {
            LogException(e);
        }

        return hash;
    }

    /// <summary>
    /// Logs off with the current token before clearing it, since Logoff needs the token, then
    /// clears the per-user keys so a later logon starts fresh. The setter stores null, which
    /// GetSRTSession reads back as empty.
    /// </summary>
    public void CleanupSession()
    {
		    try 
			{
				// log out and clear cookie
				SRTFileSystem.Logoff(this.SRTSession);
				this.SRTSession = null;
		
				Session["DownloadItem"] = null;
				Session["MoveItem"] = null;
				Session["NewFolderParent"] = null;
				Session["PropertySource"] = null;
				Session["RenameOrigin"] = null;
				Session["IsQuickLink"] = null;
				Session["DownloadOriginalFile"] = null;
				Session["QuickLink"] = null;
                Session.Remove("CurRemoteDir");
                Session.Remove("UsersHomeDir");			
			} 
			catch (Exception e)
			{
                LogException(e);
			}
    }

    /// <summary>
    /// Null when GetWorkerRequest finds no SRTWorkerRequest.
    /// </summary>
    public static ConnectionContext GetActiveConnection()
    {
        ConnectionContext context = null;

        try
        {
            SRTWorkerRequest wr = SRTPage.GetWorkerRequest();

            if (wr != null)
            {
                context = wr.Context;
            }
        }
        catch (Exception)
        {
        }

        return context;
    }

    /// <summary>
    /// Adds a separator only when missing, e.g. "/a" and "b" give "/a/b". A null path is logged and
    /// the result is just leaf.
    /// </summary>
    protected string ConcatenatePath(string path, string leaf)
    {
        try
        {
            if (!path.EndsWith("/"))
                path += "/";
        }
        catch (Exception e)
        {
            LogException(e);
        }
        return path + leaf;
    }

    /// <summary>
    /// Maps FileElement.Type text to an icon: "Folder" gets the folder image, any other string gets
    /// the file image, and a non-string gives null.
    /// </summary>
    protected string GetImageFromType(object imageType)
    {
        string imgPath = null;

        try
        {
            string strType = imageType as string;

            if (strType != null)
            {
                switch (strType)
                {
                    case "Folder":
                        imgPath = "~/Images/folder.gif";
                        break;
                    default:
                        imgPath = "~/Images/file.jpg";
                        break;
                }
            }
        }
        catch (Exception e)
        {
            LogException(e);
        }

        return imgPath;
    }

    /// <summary>
    /// Calls Logon with an empty name and password and sValidate as the last argument, using the
    /// client address from REMOTE_ADDR or, if that is empty, UserHostAddress. Only error code 5011
    /// acts, redirecting to WebUINotActivated.aspx.
    /// </summary>
    public void ValidateModule(string sValidate)
    {
      try
      {
        IServer server = SRTServer;
        FileSystem fs = server.CreateFileSystem();

        if (fs != null)
        {
          string userIP = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
          if (String.IsNullOrEmpty(userIP))
            userIP = HttpContext.Current.Request.UserHostAddress;

          IServerAPIResult result = fs.Logon("", "", userIP, sValidate);
          if (result.ErrorCode == 5011)
            Response.Redirect("~/WebUINotActivated.aspx", false);
        }
      }
      catch (Exception e)
      {
        LogException(e);
      }
    }

	/// <summary>
	/// Logs on with the link stored in Session["QuickLink"] and the given password. It returns the
	/// server error code, or -1 if no file system was created or an exception occurred. With
	/// bRedirect false, a failure just returns the code. With bRedirect true, each code is routed:
	/// 0 stores the token and marks the session as QuickLink, 5010 returns to QuickSendLogon.aspx
	/// with the current path, 5011 goes to QSNotActivated.aspx, and others go to
	/// QuickSendInvalid.aspx.
	/// </summary>
	protected int QuickLinkLogon(string passWord, bool bRedirect)
	{
		int error_code = -1;

		try
		{
			IServer server = SRTServer;
			FileSystem fs = server.CreateFileSystem();
			if (fs != null)
			{
				String _strLink = (String)Session["QuickLink"];

				if(String.IsNullOrEmpty(_strLink))
				{	
					_strLink = "";
				}

				string userIP = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
				if (String.IsNullOrEmpty(userIP))
					userIP = HttpContext.Current.Request.UserHostAddress;

				IServerAPIResult result = fs.Logon(_strLink, passWord, userIP, "QuickSend");

				error_code = result.ErrorCode;

				if((result.ErrorCode != 0) && (bRedirect == false))
				{
					return error_code;
				}

				if (result.ErrorCode == 0)
				{
					Session["SRTCookie"] = result.Result;
					Session["IsQuickLink"] = "1";

					// This must follow storing the token, because GetQuickLinkInfo reads
					// SRTSession, which would otherwise trigger the logon redirect.
					GetQuickLinkInfo();
				}
				else if (result.ErrorCode == 5010)
				{
					Response.Redirect("~/QuickSendLogon.aspx?ReturnUrl=" + Request.ServerVariables["PATH_INFO"], false);
				}
				else if (result.ErrorCode == 5011)
				{
					Response.Redirect("~/QSNotActivated.aspx", false);
				}
				else 
				{
					// check for automated test flag
					if(_strLink == "test")
					{
						// A link value of "test" writes a fixed confirmation page instead and ends
						// the response.
						Response.Write(@"<html xmlns=""http://www.w3.org/1999/xhtml"" >
                        <head><link href=""StyleSheet.css.aspx"" type=""text/css"" rel=""stylesheet"" /><title>QuickSend Test Page
                        </title><link href=""StyleSheet.css.aspx"" type=""text/css"" rel=""stylesheet"" /></head>
                        <body><form name=""form1"" method=""post"" action=""QuickSendInvalid.aspx"" id=""form1"">
                        <div class=srtcls_header><nobr>
                        <img src=""Images/applogonheader.gif""/><img src=""~/Images/applogonheader_stretch.gif"" height=""91"" width=""100%"" />
                        <br /></nobr></div>&nbsp;&nbsp;<br />
                        <div class=""dataentry""><b>Cornerstone MFT QuickSend Access Test Successful!</b><br /><br />
                        <div class=""logonpoweredby""><a href=""http://www.vendor.example/products/cornerstone/"" title=""Cornerstone MFT"" target=""_blank"">
                        <img id=""Image1"" src=""Images/applogo_sm_logon.gif"" style=""border-style:None;border-width:0px;"" /></a></div><div class=""logonfooter"">
                        <div class=""logoncopyright"">Copyright © 2011 Example Vendor. All Rights Reserved.</div></div></form></body></html>                    
                    ");
            Response.End();
					}
					else
					{
                        Response.Redirect("~/QuickSendInvalid.aspx", false);
                    }
				}
			}		
		}
		catch (Exception e)
		{
		  LogException(e);
		}

		return error_code;
	}

	/// <summary>
	/// Copies the link's OriginalName, Expires and Description properties into Session. A non-zero
	/// result leaves them unchanged, and a missing record is caught and logged.
	/// </summary>
	protected void GetQuickLinkInfo()
	{
		try
		{
			FileSystem fs = SRTServer.CreateFileSystem();
			if (fs != null)
			{
				String _strLink = (String)Session["QuickLink"];

				if(String.IsNullOrEmpty(_strLink))
				{	
					_strLink = "";
				}

				ServerAPIResult result = fs.GetProperties(SRTSession, _strLink, "QuickLink");

				if (result.ErrorCode == 0) // OK
				{
					DataRecord dr = result.Result as DataRecord;

					string OriginalName = (string)dr["OriginalName"];
					string Expires = (string)dr["Expires"];
					string Description = (string)dr["Description"];

					// Set out session info
					Session["DownloadOriginalFile"] = OriginalName;
					Session["ExpiresOn"] = Expires;
					Session["Description"] = Description;
				}

			}		
		}
		catch(Exception e)
		{
		  LogException(e);
		}
	}

  /// <summary>
  /// Same flow as QuickLinkLogon, keyed by Session["MailArmourID"] plus the email address. Success
  /// also stores the address under "EmailTo", and failures route to the MailArmour pages.
  /// </summary>
  protected int MailArmourLogon(string EmailAddress, string passWord, bool bRedirect)
    {
        int error_code = -1;

        try
        {
            IServer server = SRTServer;
            FileSystem fs = server.CreateFileSystem();
            if (fs != null)
            {
                String _strMailArmourID = (String)Session["MailArmourID"];

                if (String.IsNullOrEmpty(_strMailArmourID))
                {
                    _strMailArmourID = "";
                }

                string userIP = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                if (String.IsNullOrEmpty(userIP))
                    userIP = HttpContext.Current.Request.UserHostAddress;

                IServerAPIResult result = fs.MailArmourLogon(_strMailArmourID, EmailAddress, passWord, userIP);

                error_code = result.ErrorCode;

                if ((result.ErrorCode != 0) && (bRedirect == false))
                {
                    return error_code;
                }

                if (result.ErrorCode == 0)
                {
                    Session["SRTCookie"] = result.Result;
                    Session["IsMailArmour"] = "1";
                    Session["EmailTo"] = EmailAddress;
                }
                else if (result.ErrorCode == 5010)
                {
                    Response.Redirect("~/MailArmour.aspx?ReturnUrl=" + Request.ServerVariables["PATH_INFO"], false);
                }
                else if (result.ErrorCode == 5011)
                {
                    Response.Redirect("~/MailArmourNotActivated.aspx", false);
                }
                else
                {
                    Response.Redirect("~/MailArmourInvalid.aspx", false);
                }
            }
        }
        catch (Exception e)
        {
            LogException(e);
        }

        return error_code;
    }

    /// <summary>
    /// Creates the account and logs on in one server call; the result codes are handled exactly as
    /// in MailArmourLogon.
    /// </summary>
    protected int MailArmourSetupAccount(string EmailAddress, string passWord, string SecurityPhrase, string UserOptions, bool bRedirect)
    {
        int error_code = -1;

        try
        {
            IServer server = SRTServer;
            FileSystem fs = server.CreateFileSystem();
            if (fs != null)
            {
                String _strMailArmourID = (String)Session["MailArmourID"];

                if (String.IsNullOrEmpty(_strMailArmourID))
                {
                    _strMailArmourID = "";
                }

                string userIP = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                if (String.IsNullOrEmpty(userIP))
                    userIP = HttpContext.Current.Request.UserHostAddress;

                IServerAPIResult result = fs.MailArmourAccountSetup(_strMailArmourID,EmailAddress, passWord, SecurityPhrase, userIP,UserOptions);

                error_code = result.ErrorCode;

                if ((result.ErrorCode != 0) && (bRedirect == false))
                {
                    return error_code;
                }

                if (result.ErrorCode == 0)
                {
                    Session["SRTCookie"] = result.Result;
                    Session["IsMailArmour"] = "1";
                    Session["EmailTo"] = EmailAddress;
                }
                else if (result.ErrorCode == 5010)
                {
                    Response.Redirect("~/MailArmour.aspx?ReturnUrl=" + Request.ServerVariables["PATH_INFO"], false);
                }
                else if (result.ErrorCode == 5011)
                {
                    Response.Redirect("~/MailArmourNotActivated.aspx", false);
                }
                else
                {
                    Response.Redirect("~/MailArmourInvalid.aspx", false);
                }
            }
        }
        catch (Exception e)
        {
            LogException(e);
        }

        return error_code;
    }

    /// <summary>
    /// Returns the server's code directly, or -1 when no file system was created or the call threw.
    /// </summary>
    protected int MailArmourResetPasswordRequest(string EmailAddress)
    {
        int error_code = -1;

        try
        {
            IServer server = SRTServer;
            FileSystem fs = server.CreateFileSystem();

            if (fs != null)
            {
                String _strMailArmourID = (String)Session["MailArmourID"];

                if (String.IsNullOrEmpty(_strMailArmourID))
                {
                    _strMailArmourID = "";
                }

                // Make the request
                error_code = fs.MailArmourResetPasswordRequest(_strMailArmourID,EmailAddress);
            }
        }
        catch (Exception e)
        {
            LogException(e);
        }

        return error_code;
    }

    /// <summary>
    /// Unlike the other MailArmour calls, this does not read the session's MailArmourID; the email,
    /// new password and resetCookie are passed straight through.
    /// </summary>
    protected int MailArmourResetPassword(string EmailAddress, string passWord, string resetCookie)
    {
        int error_code = -1;

        try
        {
            IServer server = SRTServer;
            FileSystem fs = server.CreateFileSystem();

            if (fs != null)
            {
                // Make the request
                error_code = fs.MailArmourResetPassword(EmailAddress, passWord, resetCookie);
            }
        }
        catch (Exception e)
        {
            LogException(e);
        }

        return error_code;
    }


    protected int MailArmourSetIDInSession()
    {
        //if MailArmourID is not in query string, then just get it from Session
        //else compare MailArmourID in query string with the one in session if there's one
        //(a) if previous connection (SRTCookie) is valid and the MailArmourIDs are different then do nothing    
        //(b) otherwise, set the new MailArmourID in Session

        try
        {
            String _strArmourID = Request["MailArmourID"];
            String _strSessionArmourID;
            Boolean bSetIDInSession = true;

            _strSessionArmourID = (String)Session["MailArmourID"];
            if (String.IsNullOrEmpty(_strSessionArmourID))
            {
                _strSessionArmourID = "";
            }

            if (String.IsNullOrEmpty(_strArmourID))
            {
                _strArmourID = (String)Session["MailArmourID"];
            }
            else
            {
                // Example: the session holds "A" and the query has "B". The flag turns off, so "A"
                // stays unless no token is stored, in which case "B" replaces it.
                if ((_strArmourID != _strSessionArmourID) && _strSessionArmourID != "")
                {
                    bSetIDInSession = false;
                }
            }

            if (String.IsNullOrEmpty(_strArmourID))
            {
                _strArmourID = "";
            }

            if (bSetIDInSession || String.IsNullOrEmpty(this.GetSRTSession()))
            {
                Session["MailArmourID"] = _strArmourID;
            }
        }
        catch (Exception e)
        {
            LogException(e);
        }

        // Always returns 0; failures are only logged.
        return 0;
    }
}
