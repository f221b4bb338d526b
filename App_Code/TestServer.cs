/*
 * Answers the server interface with fixed values so the web service can run without a hosting
 * connection. Errors always read as success, and log and error-setting calls are discarded. Each
 * CreateFileSystem call returns a new file system over the configured local folder. The settings
 * object is created once per server and returned on every Params read.
 */
using System;

using SRT.Titan.Interop;

/// <summary>
/// Summary description for TestServer
/// </summary>
public class TestServer : IServer
{
    private Params _params = new TestParams();

    public TestServer()
    {
    }

    #region IServer Members

    /// <summary>
    /// The same text is returned whatever the id, so response error messages do not vary by code.
    /// </summary>
    public string GetErrorMessage(int id)
    {
        return "Error Message here.";
    }

    public void GetSecurityPhraseEnabled(out int enabled)
    {
        enabled = 1;
    }

    public void SetLastError(int ErrorNo, string ErrorMsg)
    {
    }

    public void GetLastError(out int ErrorNo, out string ErrorMsg)
    {
        ErrorNo = 0;
        ErrorMsg = "Success";
    }

    public FileSystem CreateFileSystem()
    {
        return new TestFileSystem();
    }



    public int ID
    {
        get
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    public Params Params
    {
        get
        {
            return _params;
        }
    }

    public void LogException(string s)
    {
        
    }

    public void SRLogMsg(int x, string s)
    {
    }

    /// <summary>
    /// Returns constant PEM-encoded certificate text.
    /// </summary>
    public string GetAS2ServerCertificate()
    {
        return "-----BEGIN CERTIFICATE-----\nMIIByDCCATGgAwIBAgIBATANBgkqhkiG9w0BAQUFADAqMSgwJgYDVQQDEx9BUzIgVGVzdCBS\nZWNlaXZpbmcgT3JnYW5pemF0aW9uMB4XDTA4MDUwMTE2NTU0N1oXDTE4MDQyOTE2NTU0N1ow\nKjEoMCYGA1UEAxMfQVMyIFRlc3QgUmVjZWl2aW5nIE9yZ2FuaXphdGlvbjCBnzANBgkqhkiG\n9w0BAQEFAAOBjQAwgYkCgYEAqpM4Yb0LlPTK6OQ1sMUB2Wzy9GDuKZqAcW9V7a1y6o8xDfiV\nglAMrDZ18GHk8LggHVsbaUzmuHrv6boJn/xg6aMpci/8ACEzw7XnXkWggB2cOpkHqVjR442o\nOEmw3mpWSGjMYLKpBzg6KepDJaWIOZYc/hqXOMJQ6nyshMRiYnMCAwEAATANBgkqhkiG9w0B\nAQUFAAOBgQAfCDgE83rq1Qb+02IKeRQPDj9ZMk8LFFizTUSVsbHGAfRuk+iLrg1RLuhOGETO\nkbKTcecg8QqHOaYKbj6i5wlMvqo+Bn2sN+Q4kOxue2kkZQpvyoHlMcMeSuAFmirGo7GsKGqp\nbT5SKdFWuI7SN/OxjMmQBQP/cE5jZEx9Lid4vg==\n-----END CERTIFICATE-----\n";
    }

    #endregion
}
