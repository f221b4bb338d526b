// Stand-in for the MFT server's COM interop assembly (SRT.Titan.Interop, SRT.Titan.Hosting).
// The server hands these objects to the pages; it is not rebuilt here. Only the members that the
// project's files call are declared. Here the pages use TestServer / TestFileSystem instead.
using System.Web;

namespace SRT.Titan.Interop
{
    public enum ServerErrorCode
    {
        SER_ErrQuotaExceeded = 5020,
        SER_ErrFailedToCreateFile = 5021,
    }

    public interface IServerAPIResult
    {
        int ErrorCode { get; }
        object Result { get; }
    }

    public interface ServerAPIResult : IServerAPIResult { }

    public interface DataRecord
    {
        int Count { get; }
        object this[object Index] { get; }
        string GetColumnName(int idx);
    }

    public interface DataTable
    {
        int Count { get; }
        DataRecord this[int Index] { get; }
    }

    public interface IParams
    {
        string this[object Index] { get; }
    }

    public interface Params : IParams { }

    public interface IStream { }

    public interface ISRTStream
    {
        string Name { get; }
        int Read(int cnt, byte[] Buffer);
        ServerAPIResult Write(byte[] Buffer, ulong cnt);
        ServerAPIResult Seek(int from, uint start);
        void Close(int x);
    }

    public interface SRTStream : ISRTStream { }

    public interface ISRTFileSystem
    {
        ServerAPIResult Logon(string UserName, string Password, string ClientIP, string AuthenticationType);
        int Logoff(string Session);
        int GetCWD(string Session, out string strCWD);
        int GetPermissions(string Session, string Path, out string Permissions);
        ServerAPIResult GetObject(string Session, string Path);
        ServerAPIResult GetProperties(string Session, string Path, string Properties);
        ServerAPIResult List(string Session, string Path, int iFilter, int page, int cnt);
        ServerAPIResult CreateFolder(string Session, string Path);
        int DeleteFile(string Session, string Path);
        int DeleteFolder(string Session, string Path, int bDelTree);
        ServerAPIResult RenameFile(string Session, string OrigPath, string DestPath);
        ServerAPIResult RenameFolder(string Session, string OrigPath, string DestPath);
        ServerAPIResult OpenFileStream(string Session, string Path, int Mode, long Size);
        ServerAPIResult OpenFolderStream(string Session, string Path);
        ServerAPIResult MailArmourLogon(string MailArmourID, string EmailAddress, string Password, string ClientIP);
        ServerAPIResult MailArmourAccountSetup(string MailArmourID, string EmailAddress, string Password, string SecurityPhrase, string ClientIP, string UserOptions);
        int MailArmourResetPasswordRequest(string MailArmourID, string EmailAddress);
        int MailArmourResetPassword(string EmailAddress, string PassWord, string ResetCookie);
    }

    public interface FileSystem : ISRTFileSystem { }

    public interface IServer
    {
        FileSystem CreateFileSystem();
        Params Params { get; }
        string GetErrorMessage(int id);
        void GetSecurityPhraseEnabled(out int enabled);
        void SetLastError(int ErrorNo, string ErrorMsg);
        void GetLastError(out int ErrorNo, out string ErrorMsg);
        void LogException(string s);
    }

    public interface IConnectionContext
    {
        IServer Server { get; }
    }

    public interface ConnectionContext : IConnectionContext { }
}

namespace SRT.Titan.Hosting
{
    /// <summary>The server's worker request: it carries the connection to the MFT server.</summary>
    public abstract class SRTWorkerRequest : HttpWorkerRequest
    {
        public abstract SRT.Titan.Interop.ConnectionContext Context { get; }
    }
}
