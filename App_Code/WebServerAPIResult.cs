/*
 * Same error code and result holder as TestServerAPIResult. The web service fills it for
 * file-system calls that return a bare int code, then passes it to ProcessAPIResult.
 */
using SRT.Titan.Interop;
/// <summary>
/// Summary description for WebServerAPIResult
/// </summary>
public class WebServerAPIResult : ServerAPIResult
{
    public WebServerAPIResult()
    {
    }

    #region IServerAPIResult Members

    public new int ErrorCode
    {
        get
        {
            return _errorCode;
        }
        set
        {
            _errorCode = value;
        }
    }

    public new object Result
    {
        get
        {
            return _result;
        }
        set
        {
            _result = value;
        }
    }

    #endregion

    int _errorCode;
    object _result;
}
