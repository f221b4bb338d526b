using System;
using System.Collections;
using System.Web;
using System.Security;
using System.Collections.Generic;
using SRT.Titan.Interop;

/// <summary>
/// This class retrieves data from the server's file system.
/// </summary>
public static class RemoteContentProvider
{
    /// <summary>
    /// Returns an element of the file system from the server.
    /// </summary>
    /// <param name="path">The path to check</param>
    /// <returns>The FileElement representing the specified path</returns>
    public static FileElement GetFileElement(SRTPage page, string path)
    {
        // Null is returned when no file system is created, the call fails, the result is not a
        // DataRecord, or anything throws.
        FileElement fe = null;

        try
        {
            FileSystem fs = page.SRTServer.CreateFileSystem();

            if (fs != null)
            {
                ServerAPIResult result = fs.GetObject(page.SRTSession, path);

                if (result.ErrorCode == 0)
                {
                    DataRecord dr = result.Result as DataRecord;

                    if (dr != null)
                        fe = new FileElement(dr);
                }
                else if (result.ErrorCode == 5012)
                {
                  // On error 5012 the session is cleaned up and the browser sent to logon; passing
                  // false lets the request continue, so the caller still receives null.
                  page.CleanupSession();
                  page.Response.Redirect("~/Logon.aspx", false);
                  return fe;
                }
            }
        }
        catch (Exception)
        {
        }

        return fe;
    }

    /// <summary>
    /// Determines whether the specified path is a directory.
    /// </summary>
    /// <param name="path">The path to check.</param>
    /// <returns>Whether the path represents a directory</returns>
    public static bool IsDirectory(SRTPage page, string path)
    {
        bool folder = false;

        try
        {
          // Root paths are answered without a server call.
          if((path == "/") || (path == "/."))
            folder = true;
          else
          {
            FileElement fE = GetFileElement(page, path);

            // Any lookup failure reports the path as not a directory.
            if ((fE != null) && ((fE.Behavior & FileElement.folderBehavior) == FileElement.folderBehavior))
                folder = true;
          }
        }
        catch (Exception)
        {
        }

        return folder;
    }

    /// <summary>
    /// Gets the parent directory of a user path.
    /// </summary>
    /// <param name="userPath">The path to use.</param>
    /// <returns>The parent directory of the path specified, or null if it doesn't exist (IE at / or C:\)</returns>
    public static string GetParentDirectory(string userPath)
    {
        // The parent keeps its trailing slash: "/a/b/c" and "/a/b/" both give "/a/", "/a" gives
        // "/". Null for null, for "/", and for paths without a slash.
        string parent = null;
        string testString = userPath;

        try
        {
            if ((testString != null) && (testString != "/"))
            {
                int index = testString.LastIndexOf('/');

                if (index == (testString.Length - 1))
                {
                    //this means the path ends in a trailing /, ie /test/
                    testString = testString.Substring(0, index);
                    index = testString.LastIndexOf('/');
                }

                //test if we've hit root
                if (index == 0)
                    parent = "/";
                else if (index > 0)
                    parent = testString.Substring(0, index + 1);
            }
        }
        catch (Exception)
        {
        }

        return parent;
    }

  public static IEnumerable SelectDirectoryContent(SRTPage page, ListFilter filter, string location, out ServerAPIResult result)
  {
    List<FileElement> elements = new List<FileElement>();
    // Result stays null if an exception occurs before List returns.
    result = null;

    try
    {
      // The server gets 1 only for the Folders filter; entries are filtered again below
      // regardless.
      int folderFilter = (filter == ListFilter.Folders) ? 1 : 0;
      FileSystem fs = page.GetServer().CreateFileSystem();
      result = fs.List(page.SRTSession, location, folderFilter, 0, -1);

      if (result.ErrorCode == 5012)
      {
        page.CleanupSession();
        page.Response.Redirect("~/Logon.aspx", false);
        // The out result still carries the 5012 error, and the list is empty.
        return elements;
      }

      DataTable dt = result.Result as DataTable;

      if ((result.ErrorCode == 0) && (dt != null))
      {
        for (int ndx = 0; ndx < dt.Count; ++ndx)
        {
          DataRecord dr = dt[ndx];
          // Folders are kept for All or Folders and files for any filter except Folders, so any
          // other filter value yields files only.
          bool folder = (((int)(dr["Attributes"]) & FileElement.FolderAttribute) == FileElement.FolderAttribute);

          if (folder)
          {
            if ((filter == ListFilter.All) || (filter == ListFilter.Folders))
              elements.Add(new FileElement(dr, location));
          }
          else
          {
            if (filter != ListFilter.Folders)
              elements.Add(new FileElement(dr, location));
          }
        }
      }
    }
    catch (Exception) { }

    return elements;
  }

  /// <summary>
  /// Same listing with an explicit file system and session; error 5012 gets no logon redirect and
  /// simply returns an empty list.
  /// </summary>
  public static IEnumerable SelectDirectoryContent(FileSystem fs, string session, ListFilter filter, string location, out ServerAPIResult result)
    {
        List<FileElement> elements = new List<FileElement>();
		result = null;
        
        try
        {
			int folderFilter = (filter == ListFilter.Folders) ? 1 : 0;

			result = fs.List(session, location, folderFilter, 0, -1);
			DataTable dt = result.Result as DataTable;

			if ((result.ErrorCode == 0) && (dt != null))
			{
				for (int ndx = 0; ndx < dt.Count; ++ndx)
				{
					DataRecord dr = dt[ndx];
					bool folder = (((int)(dr["Attributes"]) & FileElement.FolderAttribute) == FileElement.FolderAttribute);

					if (folder)
					{
					  if ((filter == ListFilter.All) || (filter == ListFilter.Folders))
							elements.Add(new FileElement(dr, location));
					}
					else
					{
					  if (filter != ListFilter.Folders)
							elements.Add(new FileElement(dr, location));
					}
				}
			}
        }
        catch (Exception) { }

        return elements;
    }
}
