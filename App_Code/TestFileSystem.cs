/*
 * Serves the file-system interface from a folder on the local disk named by an application
 * setting, turning each '/' path into a disk path by appending it to that base. Listing, lookup,
 * create, delete, rename and streaming act on real files, while logon, permission, property and
 * parameter calls return fixed answers. Several of those answers branch on the session strings
 * that Logon hands out. The instance keeps no state of its own beyond the shared base path, so
 * every file system the server creates behaves the same.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

using SRT.Titan.Interop;
/// <summary>
/// Summary description for TestFileSystem
/// </summary>
public class TestFileSystem : FileSystem, ISRTFileSystem
{
    /// <summary>
    /// Read once when the type is first used; no separator is inserted when paths are appended, so
    /// incoming paths should begin with '/'.
    /// </summary>
    static private string s_basePath = System.Web.Configuration.WebConfigurationManager.AppSettings["TitanTestData"];

    #region static methods
    /// <summary>
    /// With a base of D:\root, "/docs/a.txt" maps to D:\root\docs\a.txt.
    /// </summary>
    private static string GetAbsolutePath(string path)
    {
        return s_basePath + NormalizePath(path);
    }

    private static string NormalizePath(string path)
    {
        return path.Replace('/', Path.DirectorySeparatorChar);
    }

    #endregion

    // Static methods also provide additional convenience methods
    // that could be useful from an aspx page.  Since this class
    // is ultimately wrapped in COM, these static methods can be
    // easily ignored.

    public static bool IsDirectory(string path)
    {
        DirectoryInfo di = new DirectoryInfo(GetAbsolutePath(path));
        return di.Exists;
    }

    public static void Delete(string path)
    {
        string apath = GetAbsolutePath(path);
        FileInfo fi = new FileInfo(apath);
        // FileInfo also reports attributes for a folder path, so the Directory flag decides
        // between removing a whole tree and removing one file.
        if ((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
        {
            // If its a directory we must first delete the directory.	
            DirectoryInfo di = new DirectoryInfo(fi.FullName);
            di.Delete(true);
        }
        else
        {
            fi.Attributes &= ~FileAttributes.ReadOnly; // Make sure its not ReadOnly first.
            fi.Delete();
        }
    }

    /// <summary>
    /// Maps the parent back to a '/' path relative to the base, or gives null for a null path or a
    /// parent outside the base. With base D:\root, "/docs/a.txt" gives "/docs", and "/docs" gives
    /// "/" because nothing remains after the base.
    /// </summary>
    public static string GetParentDirectory(string path)
    {
        string dir = null;
        if (path != null)
        {
            string testPath = GetAbsolutePath(path);
            FileInfo fi = new FileInfo(testPath);
            if ((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
            {
                // its a directory
                DirectoryInfo di = new DirectoryInfo(testPath);
                testPath = di.Parent.FullName;
            }
            else
            {
                testPath = fi.Directory.FullName;
            }

            if (testPath.StartsWith(s_basePath, StringComparison.OrdinalIgnoreCase))
            {
                testPath = testPath.Substring(s_basePath.Length);
                if (testPath.Length == 0)
                {
                    dir = "/";
                }
                else
                {
                    dir = testPath.Replace(Path.DirectorySeparatorChar, '/');
                }
                
            }
		}

        return dir;
    }

    public static void CreateDirectory(string path)
    {
        DirectoryInfo di = new DirectoryInfo(GetAbsolutePath(path));
        di.Create();
    }

    /// <summary>
    /// The caller owns the returned read stream; null means no file exists there, and a folder
    /// counts as missing.
    /// </summary>
    public static Stream GetFileStream(string path)
    {
        Stream s = null;

        FileInfo fi = new FileInfo(GetAbsolutePath(path));
        if (fi.Exists)
        {
            s = fi.OpenRead();
        }

        return s;
    }

    #region ISRTFileSystem Members

/// <summary>
/// ErrorCode keeps its default 0, so the call reports success whenever Create does not throw.
/// </summary>
public ServerAPIResult CreateFolder(string Session, string Path)
{
	DirectoryInfo di = new DirectoryInfo( GetAbsolutePath( Path ) );
	di.Create();

    TestServerAPIResult ar = new TestServerAPIResult();
	return ar;
}

public ServerAPIResult CreateQuickLink(string Session, string Path, object Attributes)
{
	throw new Exception("The method or operation is not implemented.");
}

/// <summary>
/// A folder is removed with everything under it, and a missing path is ignored; 0 is returned in
/// every case that does not throw.
/// </summary>
public int DeleteFile(string Session, string Path)
{
	int ret = 0;

	FileSystemInfo fi = GetFileItem( Path );
	if( fi != null )
	{
		DirectoryInfo di = fi as DirectoryInfo;
		if( di != null )
			di.Delete( true );
		else
			fi.Delete();
	}

	return ret;
}

public int DeleteFolder(string Session, string Path, int bDelTree)
{
    return DeleteFile(Session, Path);
}

public int DeleteQuickLink(string Session, string ID)
{
	throw new Exception("The method or operation is not implemented.");
}

/// <summary>
/// A path that is neither a file nor a folder gives ErrorCode 2 and no row. LastModified is an OLE
/// Automation date number, and FileSize appears only for files.
/// </summary>
public ServerAPIResult GetObject(string Session, string Path)
{
	FileSystemInfo fi = GetFileItem( Path );
	if( fi == null )
	{
		TestServerAPIResult missing = new TestServerAPIResult();
		missing.ErrorCode = 2; // not found
		return missing;
	}

	TestDataRow tdr = new TestDataRow();
	
	tdr[ "Name" ] = fi.Name;
	tdr[ "LastModified" ] = fi.LastWriteTime.ToOADate();
	tdr[ "Attributes" ] = (int)fi.Attributes;
	tdr[ "Permissions" ] = "PERMS";

	FileInfo fif = fi as FileInfo;
	if (fif != null)
	{
		tdr[ "FileSize" ] = (int)fif.Length;
	}

    TestServerAPIResult ar = new TestServerAPIResult();
    ar.ErrorCode = 0;
    ar.Result = tdr;
	return ar;
}

public int GetPermissions(string Session, string Path, out string Permissions)
{
	Permissions = "RWADNMRLI";

	return 0;
}

/// <summary>
/// The Properties name is tested before the session, so the two recognised names win even for the
/// session from Logon's first branch. Only when no case matches does the call fall back to
/// GetObject.
/// </summary>
public ServerAPIResult GetProperties(string Session, string Path, string Properties)
{
	TestDataRow dt = new TestDataRow();

    if (Properties == "MailArmour")
    {
        dt.Add("Expires", "July 14, 2020");
        dt.Add("EmailDate", "May 21, 2011");
        dt.Add("EmailFrom", "webmaster@vendor.example");
    }
    else if (Properties == "MailArmourEmailTo")
    {
        dt.Add("EmailTo", "recipient@customer.example");
        dt.Add("Initialized", "1");
    }
    else if (Session == "QLSessionCookie")
    {
        dt.Add("OriginalName", "Sales 2009 Report.txt");
        dt.Add("Expires", "July 14, 2020");
    }
    else
    {
        return GetObject(Session, Path);
    }

    TestServerAPIResult ar = new TestServerAPIResult();
	ar.Result = dt;
	return ar;
}

public int GetCWD(string Session, out string strCWD)
{
	strCWD = "/";
	return 0;
}

public ServerAPIResult GetQuickLinks(string Session, string Path)
{
	throw new Exception("The method or operation is not implemented.");
}

public ServerAPIResult GetUserParams(string Session)
{
    throw new Exception("The method or operation is not implemented.");
}

public ServerAPIResult Link(string Session, string Path, string Share)
{
    throw new Exception("The method or operation is not implemented.");
}

/// <summary>
/// iFilter, page and cnt are not applied, so every direct entry of the folder becomes one row. A
/// missing folder makes GetFileSystemInfos throw, which the web service reports as errorCode -1.
/// </summary>
public ServerAPIResult List(string Session, string Path, int iFilter, int page, int cnt)
{
    TestDataTable table = new TestDataTable();
    DirectoryInfo di = new DirectoryInfo(GetAbsolutePath(Path));

    FileSystemInfo[] fsia = di.GetFileSystemInfos();

    foreach (FileSystemInfo fi in fsia)
    {
        TestDataRow tdr = new TestDataRow();

        tdr["Name"] = fi.Name;
        tdr["Attributes"] = (int)fi.Attributes;
        tdr["CreationDate"] = fi.CreationTime.ToOADate();
        tdr["LastModified"] = fi.LastWriteTime.ToOADate();
        tdr["LastAccess"] = fi.LastAccessTime.ToOADate();
        tdr["Permissions"] = "---------";

        FileInfo fif = fi as FileInfo;
        if (fif != null)
        {
            tdr["FileSize"] = (int)fif.Length;
        }

        table.AddRecord(tdr);
    }

    TestServerAPIResult ar = new TestServerAPIResult();
    ar.ErrorCode = 0;
    ar.Result = table;
    return ar;
}

public int Logoff(string Session)
{
	return 0;

}

/// <summary>
/// Only the first authentication type checks credentials. A wrong user name gives 4, and the right
/// name with a wrong password gives 5010. The other types accept anything and return their own
/// session strings, which OpenFileStream and GetProperties branch on.
/// </summary>
public ServerAPIResult Logon(string UserName, string Password, string ClientIP, string AuthenticationType)
{
    TestServerAPIResult ar = new TestServerAPIResult();
    ar.ErrorCode = 0;

    if (AuthenticationType == "QuickSend")
    {
        if (UserName == "AA-12-BB" && Password == "joshua")
        {
            ar.Result = "QLSessionCookie";
        }
        else if (UserName != "AA-12-BB")
        {
            ar.ErrorCode = 4;
        }
        else
        {
            ar.ErrorCode = 5010;
        }
    }
    else if (AuthenticationType == "AS2")
    {
        ar.Result = "AS2SessionCookie";
    }
    else
    {
        ar.Result = "SessionCookie";
    }
    return ar;
}

public ServerAPIResult MailArmourLogon(string MailArmourID, string EmailAddress, string Password, string ClientIP)
{
	TestServerAPIResult ar = new TestServerAPIResult();
	ar.ErrorCode = 0;
	return ar;
}

public ServerAPIResult MailArmourAccountSetup(string MailArmourID, string EmailAddress, string Password, string SecurityPhrase, string ClientIP, string UserOptions)
{
	TestServerAPIResult ar = new TestServerAPIResult();
	ar.ErrorCode = 0;
	return ar;
}

public int MailArmourResetPasswordRequest(string MailArmourID, string EmailAddress)
{
	return 0;
}

public int MailArmourResetPassword(string EmailAddress, string PassWord, string ResetCookie)
{
	return 0;
}

/// <summary>
/// The session picks the file. The first Logon branch's session always reads /hello.txt under the
/// base, and the second opens Path as given with Mode. Otherwise Mode is kept unless the path is a
/// folder, so a write request on a folder falls back to read mode 0.
/// </summary>
public ServerAPIResult OpenFileStream(string Session, string Path, int Mode, long Size)
{
    int nMode = 0;
    TestStream ts;
    if (Session == "QLSessionCookie")
    {
        ts = new TestStream(GetAbsolutePath("/hello.txt"), nMode);
    }
    else if (Session == "AS2SessionCookie")
    {
        ts = new TestStream(Path, Mode);
    }
    else
    {

        FileInfo fi = new FileInfo(GetAbsolutePath(Path));
        if ((int)fi.Attributes == -1 ||
            (fi.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
        {
            if (Mode != 0)
            {
                nMode = Mode;
            }
        }


        // If the open fails, TestStream keeps a null stream while the result still carries
        // ErrorCode 0.
        ts = new TestStream(fi.FullName, nMode);
    }

    TestServerAPIResult ar = new TestServerAPIResult();
	ar.Result = ts;
	return ar;
}

public ServerAPIResult OpenFolderStream(string Session, string Path)
{
	// the folder's content as a zip archive
	DirectoryInfo di = new DirectoryInfo( GetAbsolutePath( Path ) );
	// leaveOpen true keeps the MemoryStream usable after the archive is disposed, which is when
	// the zip's closing directory is written.
	MemoryStream zip = new MemoryStream();
	using( ZipArchive archive = new ZipArchive( zip, ZipArchiveMode.Create, true ) )
	{
		// Only files from every subfolder are added, named by their path relative to the folder
		// with '/' separators, so empty folders do not appear.
		foreach( FileInfo fi in di.GetFiles( "*", SearchOption.AllDirectories ) )
			archive.CreateEntryFromFile( fi.FullName, fi.FullName.Substring( di.FullName.Length + 1 ).Replace( System.IO.Path.DirectorySeparatorChar, '/' ) );
	}
	zip.Position = 0;

    TestServerAPIResult ar = new TestServerAPIResult();
	ar.Result = new TestStream( di.Name + ".zip", zip );
	return ar;
}

/// <summary>
/// Checks for a file first and then a folder; null means neither exists.
/// </summary>
private FileSystemInfo GetFileItem( string path )
{
	path = GetAbsolutePath(path);
	
	FileSystemInfo fsi = null;
	
	FileInfo fi = new FileInfo( path );
	if( !fi.Exists )
	{
		DirectoryInfo di = new DirectoryInfo( path );
		if( di.Exists )
		{
			fsi = di;
		}
	}
	else
	{
		fsi = fi;
	}

	return fsi;
}


/// <summary>
/// ErrorCode starts at 1 and becomes 0 only after MoveTo succeeds. A missing source or any
/// exception from the move, such as an existing destination, leaves 1.
/// </summary>
public ServerAPIResult RenameFile(string Session, string OrigPath, string DestPath)
{

    TestServerAPIResult ar = new TestServerAPIResult();
	ar.ErrorCode = 1;
	FileSystemInfo fsi = GetFileItem( OrigPath );
	if( fsi != null && fsi.Exists )
	{
		try
		{
			string dest = GetAbsolutePath( DestPath );
			FileInfo fi = fsi as FileInfo;
			if( fi != null )
			{
				fi.MoveTo( dest );
                ar.ErrorCode = 0;
			}
			else
			{
                DirectoryInfo di = fsi as DirectoryInfo;
				di.MoveTo( dest );
                ar.ErrorCode = 0;
			}
		}
		catch( Exception e )
		{
            e.ToString();
		}
	}

	return ar;
}

public ServerAPIResult RenameFolder(string Session, string OrigPath, string DestPath)
{
    return RenameFile(Session, OrigPath, DestPath);
}

public int SetPassword(string Session, string OldPassword, string NewPassword, int Encryption)
{
	throw new Exception("The method or operation is not implemented.");
}

public int SetPermissions(string Session, string Path, string Permissions)
{
	throw new Exception("The method or operation is not implemented.");
}

public int SetProperties(string Session, string Path, object Properties)
{
	throw new Exception("The method or operation is not implemented.");
}

public int SetUserParams(string Session, object Params)
{
    throw new Exception("The method or operation is not implemented.");
}

public ServerAPIResult Share(string Session, string Path)
{
    throw new Exception("The method or operation is not implemented.");
}

public int Unlink(string Session, string Path)
{
	throw new Exception("The method or operation is not implemented.");
}

public int Unshare(string Session, string Path)
{
	throw new Exception("The method or operation is not implemented.");
}

public ServerAPIResult GetUploadProgress(string Session, int lFlags)
{
    throw new Exception("The method or operation is not implemented.");
}


public ServerAPIResult AS2GetPartnerCertificate(string Session)
{
    TestServerAPIResult ar = new TestServerAPIResult();
    ar.Result = "C:\\srtMFTSecFiles\\regADSI\\CertStore\\as2sender.pem";
    ar.ErrorCode = 0;

    return ar;
}

/// <summary>
/// Any other name returns success with a null Result, which the web service writes without a result
/// element.
/// </summary>
public ServerAPIResult UserGetParam(string Session, string Param)
{
    TestServerAPIResult ar = new TestServerAPIResult();
    if (Param == "AS2InboundFolder")
    {
        ar.Result = "C:\\srtFtpData\\regADSI\\testuser\\as2\\inboundXXX\\";
    }
    ar.ErrorCode = 0;
    return ar;
}

public ServerAPIResult UserSetParam(string Session, string Param, string Value)
{
    TestServerAPIResult ar = new TestServerAPIResult();
    ar.Result = Value;
    ar.ErrorCode = 0;
    return ar;
}

/// <summary>
/// The names are tested independently, and an unknown name leaves Result null with ErrorCode 0.
/// </summary>
public ServerAPIResult ServerGetParam(string Session, string Param)
{
    TestServerAPIResult ar = new TestServerAPIResult();
    if( Param == "AS2PartnerId" )
    {
        ar.Result = "as2@partner.example";
    }
    if (Param == "SSLCertStoreFolder")
    {
        ar.Result = "C:\\srtMFTSecFiles\\regADSI\\CertStore\\";
    }
    if (Param == "AS2PartnerCertName")
    {
        ar.Result = "as2receiver";
    }
    if (Param == "AS2PartnerTimeStamp")
    {
        ar.Result = "test";
    }
    ar.ErrorCode = 0;
    return ar;
}

public ServerAPIResult ServerSetParam(string Session, string Param, string Value)
{
    TestServerAPIResult ar = new TestServerAPIResult();
    ar.Result = Value;
    ar.ErrorCode = 0;
    return ar;
}

	#endregion
}
