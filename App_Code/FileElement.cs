 /*
  * Describes one file-system entry for display: name, type text, size text, modification time,
  * permissions, path and a bit set of allowed actions. An entry is built either from a local
  * FileSystemInfo or from a server DataRecord, whose Attributes, FileSize and LastModified fields
  * are read. Each constructor swallows any exception, so a failing step leaves the fields after it
  * unset.
  */
 using System;
using System.IO;
using System.Security;
using SRT.Titan.Interop;

public class FileElement
{

  public FileElement(FileSystemInfo fsi)
  {
    try
    {
      // A directory gets folderBehavior added to the default mask. A file gets only the Size text:
      // ByteSize stays zero and Path is not set.
      if ((fsi.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
      {
        Type = "Folder";
        _behaviors |= folderBehavior;
      }
      else
      {
        FileInfo info = fsi as FileInfo;
        if (info != null)
        {
          // Sizes below 1024 are shown as plain bytes, with a group separator from 1000 to 1023.
          // Larger sizes are whole KB by integer division, e.g. 2,000,000 bytes gives 1953 and so
          // "1,953 KB".
          if (info.Length < 1024)
          {
            if (info.Length < 1000)
              Size = string.Format("{0:0}", info.Length);
            else
              Size = string.Format("{0:0,0}", info.Length);
          }
          else if ((info.Length / 1024) < 1000)
            Size = string.Format("{0:0} KB", (info.Length / 1024));
          else
            Size = string.Format("{0:0,0} KB", (info.Length / 1024));

          Type = "File";
        }
      }

      Name = fsi.Name;
      Modified = fsi.LastWriteTime.ToString();
    }
    catch (Exception) { }
  }

  public FileElement(DataRecord dr)
  {
    try
    {
      Name = (string)dr["Name"];
      Permissions = (string)dr["Permissions"];
      // LastModified must arrive as a boxed double OLE Automation date; any other type makes the
      // cast throw and leaves Type and the size unset.
      DateTime date = DateTime.FromOADate((double)dr["LastModified"]);
      this.Modified = date.ToString();
      _attributes = (int)(dr["Attributes"]);

      if ((_attributes & FolderAttribute) == FolderAttribute)
      {
        Type = "Folder";
        _behaviors |= folderBehavior;
      }
      else
      {
        Type = "File";

        this.ByteSize = (Convert.ToInt64(dr["FileSize"]));
      }
    }
    catch (Exception) { }
  }

  public FileElement(DataRecord dr, string location)
  {
    try
    {
      Name = (string)dr["Name"];
      Permissions = (string)dr["Permissions"];
      DateTime date = DateTime.FromOADate((double)dr["LastModified"]);
      this.Modified = date.ToString();
      _attributes = (int)(dr["Attributes"]);

      if ((_attributes & FolderAttribute) == FolderAttribute)
      {
        Type = "Folder";
        _behaviors |= folderBehavior;
      }
      else
      {
        Type = "File";
        // A bad or missing FileSize is caught here and becomes 0, so the entry still gets its Path
        // below.
        try
        {
          this.ByteSize = (Convert.ToInt64(dr["FileSize"]));
        }
        catch (Exception e)
        {
          e.ToString();
          this.ByteSize = 0;
        }
      }

      // The separator is added only when missing, e.g. location "/docs" and Name "a.txt" give Path
      // "/docs/a.txt".
      if (!location.EndsWith("/"))
        location += "/";

      Path = location + Name;
    }
    catch (Exception) { }
  }

  /// <summary>
  /// This is the same bit value as FileAttributes.Directory, tested against the server's Attributes
  /// field.
  /// </summary>
  public const int FolderAttribute = 0x0010;


  public long ByteSize
  {
    get
    {
      return _byteSize;
    }
    // Setting the byte count also rewrites the Size text with the same rules as the FileSystemInfo
    // constructor, so any later ByteSize assignment replaces Size.
    set
    {
      try
      {
        _byteSize = value;
        if (_byteSize < 1024)
        {
          if (_byteSize < 1000)
            _displaySize = string.Format("{0:0}", _byteSize);
          else
            _displaySize = string.Format("{0:0,0}", _byteSize);
        }
        else
        {
          long temp = _byteSize / 1024;
          if (temp < 1000)
            _displaySize = string.Format("{0:0} KB", temp);
          else
            _displaySize = string.Format("{0:0,0} KB", temp);
        }
      }
      catch (Exception) { }
    }
  }

  public const int folderBehavior = 1;
  public const int addBehavior = 2;
  public const int deleteBehavior = 4;
  public const int listBehavior = 8;
  public const int downloadBehavior = 16;
  public const int uploadBehavior = 32;
  public const int renameBehavior = 64;
  public const int moveBehavior = 128;
  public int Behavior { get { return _behaviors; } }
  public string Path { get { return _path; } set { _path = value; } }
  public string Name { get { return _name; } set { _name = value; } }
  public string Type { get { return _type; } set { _type = value; } }
  public string Size { get { return _displaySize; } set { _displaySize = value; } }
  public string Modified { get { return _modified; } set { _modified = value; } }
  public string Permissions { get { return _permissions; } set { _permissions = value; } }

  private string _name;
  private string _type;
  private string _path;
  private string _displaySize;
  private string _modified;
  private string _permissions;
  private int _attributes;
  private long _byteSize;
  /// <summary>
  /// 254 is the sum of every behavior bit except folderBehavior, so every entry starts with all
  /// actions and only folders also carry bit 1.
  /// </summary>
  private int _behaviors = 254;
}
