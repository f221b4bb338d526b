/*
 * Wraps a .NET stream behind the stream interface. The stream is opened either from a file path
 * with a numeric mode or taken from a caller, such as the in-memory zip from OpenFolderStream.
 * Read, Write, Seek and Close pass straight through to it.
 */
using System;
using System.IO;

using SRT.Titan.Interop;
/// <summary>
/// Summary description for TestStream
/// </summary>
public class TestStream : SRTStream, ISRTStream
{
    private string _name;
    public System.IO.Stream _stream;

    /// <summary>
    /// Mode 0 reads, 1 creates or truncates, and any other value opens for writing from the start
    /// without truncating. If opening fails, _stream stays null; Close tolerates that, but Read,
    /// Write and Seek then throw.
    /// </summary>
    public TestStream(string path, int mode)
    {
        FileInfo fi = new FileInfo(path);
        _name = fi.Name;
        try
        {
            if (mode == 0) // Read
            {
                _stream = fi.OpenRead();
            }
            else if (mode == 1) // Write, replacing the file
            {
                _stream = fi.Create();
            }
            else
            {
                _stream = fi.OpenWrite();
            }
        }
        catch
        {
            // just failing and setting stream to null will take care of this.
        }
    }

    public TestStream(string name, System.IO.Stream stream)
    {
        _name = name;
        _stream = stream;
    }

    public new IStream DataStream
    {
        get
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    public new string Name
    {
        get
        {
            return _name;
        }
    }

    public new object SRTItem
    {
        get
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    #region ISRTStream Members

    public  void Close(int x)
    {
        if (_stream != null)
        {
            _stream.Close();
        }
    }

    public  int Read(int cnt, byte[] Buffer)
    {
        return _stream.Read(Buffer, 0, cnt);

    }

    public  ServerAPIResult Write(byte[] Buffer, ulong cnt)
    {
        _stream.Write(Buffer, 0, (int)cnt);
        TestServerAPIResult ar = new TestServerAPIResult();
        ar.ErrorCode = 0;
        return ar;
    }

    /// <summary>
    /// from is the offset and start the SeekOrigin value, so Seek(10, 0) moves to byte 10 from the
    /// beginning.
    /// </summary>
    public  ServerAPIResult Seek(int from, uint start)
    {
        _stream.Seek(from, (SeekOrigin)start);
        TestServerAPIResult ar = new TestServerAPIResult();
        ar.ErrorCode = 0;
        return ar;
    }

    #endregion
}
