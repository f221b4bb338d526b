/*
 * Exposes file-system operations as SOAP web methods that each return an XML document. Each method
 * gets the server through SRTServer, which prefers the hosting worker request's connection and
 * otherwise falls back to TestServer. It then asks the server for a fresh file system, calls the
 * matching operation and hands the result to ProcessAPIResult. Exceptions are swallowed, and a
 * failed call leaves the result null, which ProcessAPIResult reports as errorCode -1. Clients
 * therefore get an error code inside the document rather than a SOAP fault.
 */
using System;
using System.Security;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Web.SessionState;

using SRT.Titan.Interop;
using SRT.Titan.Hosting;

/// <summary>
/// Summary description for WebService
/// SRT Active Web Service API.
/// </summary>
[WebService(Namespace = "http://titan.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public sealed class WebService : System.Web.Services.WebService
{
    /// <summary>
    /// When true, GetServer may use TestServer if no hosting connection exists; _usingService is
    /// then cleared to record the fallback.
    /// </summary>
    protected bool _testServerAllowed = true;
    protected bool _usingService = true;

    private ConnectionContext _httpContext;
    private IServer _server;

    public WebService()
    {
    }

    /// <summary>
    /// Return the Session cookie or an empty string otherwise.
    /// </summary>

    public string GetSRTSession()
    {
        // A missing or empty cookie becomes "", but if reading Session throws, the method returns
        // null.
        string session = null;
        try
        {
            session = (string)this.Session["SRTCookie"];
            if (string.IsNullOrEmpty(session))
            {
                session = "";
            }
        }
        catch (Exception)
        {
        }

        return session;
    }

    /// <summary>
    /// Created on first use and cached. A null from GetServer is not kept, so the lookup is retried
    /// on the next access.
    /// </summary>
    public IServer SRTServer
    {
        get
        {
            try
            {
                if (this._server == null)
                {
                    this._server = GetServer();
                }
            }
            catch
            {
            }
            return this._server;
        }
    }

    /// <summary>
    /// Cached like SRTServer; a null context is retried on every access.
    /// </summary>
    private ConnectionContext SRTConnection
    {
        get
        {
            try
            {
                if (this._httpContext == null)
                {
                    this._httpContext = GetActiveConnection();
                }
            }
            catch
            {
            }
            return this._httpContext;
        }
    }

    /// <summary>
    /// Returns null when the current request is not served through the hosting worker request.
    /// </summary>
    public static ConnectionContext GetActiveConnection()
    {
        ConnectionContext httpContext = null;
        try
        {
            SRTWorkerRequest wr = GetWorkerRequest();
            if (wr != null)
            {
                httpContext = wr.Context;
            }
        }
        catch
        {
        }
        return httpContext;
    }

    /// <summary>
    /// A live connection's server always wins, and TestServer is used only without a connection
    /// when the fallback is allowed. Otherwise null is returned, and later calls through SRTServer
    /// fail inside each web method's catch.
    /// </summary>
    public IServer GetServer()
    {
        IServer server = null;

        try
        {
            if (this.SRTConnection != null)
            {
                server = this.SRTConnection.Server;
            }
            else if (_testServerAllowed)
            {
                server = new TestServer();
                _usingService = false;
            }
        }
        catch
        {
        }

        return server;
    }

    /// <summary>
    /// Builds the response as text, then parses it. A List call with two rows yields ListResponse,
    /// errorCode 0 and one result element holding both rows' columns as siblings, with no wrapper
    /// per row. A nonzero code adds the server's escaped error message instead, and a null result
    /// gives only errorCode -1. If parsing fails, for example on a column name that is not a valid
    /// XML name, the empty document is returned.
    /// </summary>
    XmlDataDocument ProcessAPIResult(string methodName, ServerAPIResult result)
    {
        XmlDataDocument doc = new XmlDataDocument();

        try
        {
            StringBuilder xml = new StringBuilder("<");
            xml.Append(methodName);
            xml.Append("Response>");
            xml.Append(string.Format("<errorCode>{0}</errorCode>\r\n", result == null ? -1 : result.ErrorCode));
            if (result != null)
            {
                if (result.ErrorCode != 0)
                {
                    // get the error message
                    xml.Append(string.Format("<errorMessage>{0}</errorMessage>\r\n", SecurityElement.Escape(SRTServer.GetErrorMessage(result.ErrorCode))));
                }
                else
                {
                    // DataTable is tested before DataRecord, so an object that is both is written
                    // as a table; any other non-null result is written as its escaped ToString
                    // text.
                    DataTable dt = result.Result as DataTable;
                    DataRecord record = result.Result as DataRecord;
                    if (dt != null)
                    {
                        xml.Append("<result>\r\n");
                        int rows = dt.Count;
                        if (rows > 0)
                        {
                            for (int r = 0; r < rows; r++)
                            {
                                AppendColumns(xml, dt[r]);
                            }
                        }
                        xml.Append("</result>\r\n");
                    }
                    else if (record != null)
                    {
                        xml.Append("<result>\r\n");
                        AppendColumns(xml, record);
                        xml.Append("</result>\r\n");
                    }
                    else if (result.Result != null)
                    {
                        xml.Append("<result>" + SecurityElement.Escape(result.Result.ToString()) + "</result>\r\n");
                    }
                }
            }
            xml.Append("</");
            xml.Append(methodName);
            xml.Append("Response>");
            doc.LoadXml(xml.ToString());
        }
        catch
        {
        }
        return doc;
    }

    /// <summary>
    /// Writes each column as an element named after it, skipping empty names and null values.
    /// Values are escaped with SecurityElement.Escape, while names are written unchanged.
    /// </summary>
    void AppendColumns(StringBuilder xml, DataRecord dr)
    {
        int cols = dr.Count;
        for (int c = 0; c < cols; c++)
        {
            string colName = dr.GetColumnName(c);
            object colValue = dr[c];
            if (!string.IsNullOrEmpty(colName) && colValue != null)
            {
                xml.Append("<" + colName + ">");
                xml.Append(SecurityElement.Escape(colValue.ToString()));
                xml.Append("</" + colName + ">\r\n");
            }
        }
    }

    /// <summary>
    /// Asks the current HttpContext for its worker request and keeps it only if it is the hosting
    /// type, so outside a request or under another host the result is null.
    /// </summary>
    public static SRTWorkerRequest GetWorkerRequest()
    {
        SRTWorkerRequest wr = null;
        try
        {
            IServiceProvider httpContext = HttpContext.Current;
            if (httpContext != null)
            {
                HttpWorkerRequest hwr = (HttpWorkerRequest)httpContext.GetService(typeof(HttpWorkerRequest));
                wr = hwr as SRTWorkerRequest;
            }
        }
        catch
        {
        }

        return wr;
    }

    
    /// <summary>
    /// Returns a fixed one-element document without touching the server.
    /// </summary>
    [WebMethod]
    public XmlDataDocument Test()
    {
        XmlDataDocument doc = new XmlDataDocument();
        try
        {
            doc.InnerXml = "<HI/>";
        }
        catch
        {
        }
        return doc;  
    }
    
    
    /// <summary>
    /// Returns a file list in the specified path as an Xml Document
    /// </summary>
    /// <param name="path"></param>
    /// <returns>An XmlDataDocument for the specified path or null on Error
    /// The actual data is in the InnerXml property.
    /// </returns>
    [WebMethod]
    public XmlDataDocument List(string session, string path, int iFilter, int page, int count)
    {
        ServerAPIResult result = null;
        try
        {
            // A new file system is created for every call, and any exception, including one from a
            // null server, leaves result null.
            result = SRTServer.CreateFileSystem().List(session, path, iFilter, page, count);
        }
        catch
        {
        }
        return ProcessAPIResult("List", result);
    }


    [WebMethod]
    public XmlDataDocument CreateFolder(string session, string path)
    {
        ServerAPIResult result = null;
        try
        {
            result = SRTServer.CreateFileSystem().CreateFolder(session, path);
        }
        catch
        {
        }
        return ProcessAPIResult("CreateFolder", result);
    }

    [WebMethod]
    public XmlDataDocument DeleteFile(string session, string path)
    {
        // Int-returning calls are wrapped in a WebServerAPIResult. On an exception the whole
        // result is replaced by null, so the response shows -1 rather than the default 0.
        WebServerAPIResult result = new WebServerAPIResult();
        try
        {
            result.ErrorCode = SRTServer.CreateFileSystem().DeleteFile(session, path);
        }
        catch
        {
            result = null;
        }
        return ProcessAPIResult("DeleteFile", result);
    }

    [WebMethod]
    public XmlDataDocument DeleteFolder(string session, string path, bool bDelTree)
    {
        WebServerAPIResult result = new WebServerAPIResult();
        try
        {
            // The bool is passed on as 1 or 0.
            result.ErrorCode = SRTServer.CreateFileSystem().DeleteFolder(session, path, Convert.ToInt32(bDelTree));
        }
        catch
        {
            result = null;
        }
        return ProcessAPIResult("DeleteFolder", result);
    }

    [WebMethod]
    public XmlDataDocument GetProperties(string session, string path, string properties)
    {
        ServerAPIResult result = null;
        try
        {
            result = SRTServer.CreateFileSystem().GetProperties(session, path, properties);
        }
        catch
        {
        }
        return ProcessAPIResult("GetProperties", result);
    }

    [WebMethod]
    public XmlDataDocument GetPermissions(string session, string path, string perms)
    {
        WebServerAPIResult result = new WebServerAPIResult();
        try
        {
            // The incoming perms value is not used: the out argument overwrites it, and the
            // returned string becomes the result.
            result.ErrorCode = SRTServer.CreateFileSystem().GetPermissions(session, path, out perms);
            result.Result = perms;
        }
        catch
        {
            result = null;
        }
        return ProcessAPIResult("GetPermissions", result);
    }

    [WebMethod]
    public XmlDataDocument Logoff(string session)
    {
        WebServerAPIResult result = new WebServerAPIResult();
        try
        {
            result.ErrorCode = SRTServer.CreateFileSystem().Logoff(session);
        }
        catch
        {
            result = null;
        }
        return ProcessAPIResult("Logoff", result);
    }

    [WebMethod]
    public XmlDataDocument RenameFile(string session, string origPath, string destPath)
    {
        ServerAPIResult result = null;
        try
        {
            result = SRTServer.CreateFileSystem().RenameFile(session, origPath, destPath);
        }
        catch
        {
        }
        return ProcessAPIResult("RenameFile", result);
    }

    [WebMethod]
    public XmlDataDocument RenameFolder(string session, string origPath, string destPath)
    {
        ServerAPIResult result = null;
        try
        {
            result = SRTServer.CreateFileSystem().RenameFolder(session, origPath, destPath);
        }
        catch
        {
        }
        return ProcessAPIResult("RenameFolder", result);
    }
}
