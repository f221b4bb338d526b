/*
 * Plain holder for a call's error code and result. Both start at their defaults, 0 and null, so a
 * method that sets neither reports success with no result.
 */
using SRT.Titan.Interop;
/// <summary>
/// Summary description for TestServerAPIResult
/// </summary>
public class TestServerAPIResult : ServerAPIResult
{
    private int _errorCode;
    private object _result;

    public TestServerAPIResult()
    {
    }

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
}
