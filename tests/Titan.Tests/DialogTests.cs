/*
 * Tests the file browser's dialogs against the served folder. The constructor lays out a.txt,
 * b.txt and sub/c.txt again and signs in before each test. Each test opens a dialog with the query
 * string Content.aspx would give it, posts its form with the button's field set, and then checks
 * two things: whether the page wrote the close-and-refresh script, and what changed on disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Web;
using Xunit;

/// <summary>The file browser's dialogs, opened as Content.aspx opens them.</summary>
public class DialogTests
{
    readonly Site site = new Site();

    public DialogTests()
    {
        Site.ResetData();
        site.SignIn();
    }

    /// <summary>
    /// Maps a server path's parts into the folder the test file system serves, so results can be
    /// checked with plain file calls.
    /// </summary>
    static string DataFile(params string[] parts)
    {
        return Path.Combine(Site.Data, Path.Combine(parts));
    }

    [Fact]
    public void RenamesInTheSameFolder()
    {
        site.Get("/RenameDialog.aspx?src=/sub/c.txt");
        site.Post("RenameTo", "d.txt", "Ok", "OK");

        // Only a successful rename writes the script that closes the dialog and refreshes the file
        // list.
        Assert.Contains("CloseAndRefreshParentPage();", site.Html);
        Assert.Equal("in sub", File.ReadAllText(DataFile("sub", "d.txt")));
        Assert.False(File.Exists(DataFile("sub", "c.txt")));
    }

    [Fact]
    public void RenameShowsTheNameAsText()
    {
        File.WriteAllText(DataFile("Tom & Jerry.txt"), "");
        // The name is URL-encoded so that the ampersand stays inside the src value.
        site.Get("/RenameDialog.aspx?src=" + HttpUtility.UrlEncode("/Tom & Jerry.txt"));

        // The name must come back HTML-encoded as text, not as raw markup.
        Assert.Contains(">Tom &amp; Jerry.txt</span>", site.Html);
    }

    [Fact]
    public void RenameWithAnEmptyNameRenamesNothing()
    {
        site.Get("/RenameDialog.aspx?src=/a.txt");
        site.Post("RenameTo", "", "Ok", "OK");

        // An empty name leaves the dialog open and a.txt in place.
        Assert.DoesNotContain("CloseAndRefreshParentPage();", site.Html);
        Assert.True(File.Exists(DataFile("a.txt")));
    }

    [Fact]
    public void MovesIntoAFolderOfTheExpandedTree()
    {
        Directory.CreateDirectory(DataFile("sub", "deep"));
        site.Get("/MoveDialog.aspx?src=/a.txt");
        Assert.Contains(">sub</a>", site.Html);
        // The tree shows only the first level until a node is expanded.
        Assert.DoesNotContain(">deep</a>", site.Html);

        // Expanding the sub node through the tree's own postback puts its child folder into the
        // page, and only then can it be selected and posted with OK.
        site.PostBack("MoveTreeView", "0_0");
        Assert.Contains(">deep</a>", site.Html);
        site.Post("MoveTreeView", "0_0_0", "Ok", "OK");

        Assert.Contains("CloseAndRefreshParentPage();", site.Html);
        Assert.Equal("hello", File.ReadAllText(DataFile("sub", "deep", "a.txt")));
    }

    [Fact]
    public void ShowsThePropertiesOfAFile()
    {
        site.Get("/PropertiesDialog.aspx?src=/b.txt");

        Assert.Contains("b.txt Properties", site.Html);
        // b.txt holds "second file", which is 11 characters, so its size shows as 11.
        foreach (string value in new[] { ">b.txt<", ">File<", ">11<", ">" + File.GetLastWriteTime(DataFile("b.txt")).ToShortDateString() })
            Assert.Contains(value, site.Html);

        site.Get("/PropertiesDialog.aspx?src=/missing.txt");
        // A path that does not exist answers with the server's error message in the error label.
        Assert.Contains("class=\"errormessage\">Error Message here.<", site.Html);
    }

    [Fact]
    public void CreatesAFolderInTheCurrentFolder()
    {
        site.Get("/NewFolderDialog.aspx?parent=/sub");
        site.Post("FolderName", "made", "Ok", "OK");

        Assert.Contains("CloseAndRefreshParentPage();", site.Html);
        Assert.True(Directory.Exists(DataFile("sub", "made")));
    }

    /// <summary>
    /// Fields are given as name and value pairs. The file always goes in the part named file0, and
    /// every upload targets /sub with the session value that the test server accepts.
    /// </summary>
    void Upload(string name, string content, params string[] fields)
    {
        var form = new MultipartFormDataContent();
        for (int i = 0; i < fields.Length; i += 2)
            form.Add(new StringContent(fields[i + 1]), fields[i]);
        form.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(content)), "file0", name);
        Assert.Equal(200, (int)site.Send("/UploadFiles.aspx?path=/sub&session=SessionCookie", form).StatusCode);
    }

    [Fact]
    public void UploadsAFile()
    {
        site.Get("/UploadDialog.aspx?parent=/sub&session=SessionCookie");
        Assert.Equal("/sub", site.Input("UploadDir"));

        Upload("up.txt", "uploaded");
        Assert.Equal("uploaded", File.ReadAllText(DataFile("sub", "up.txt")));

        // A second upload of the same name overwrites the first one's content.
        Upload("up.txt", "new");
        Assert.Equal("new", File.ReadAllText(DataFile("sub", "up.txt")));
    }

    [Fact]
    public void UploadsAFileInTwoParts()
    {
        // Two partitions that share a relativePath are joined in index order, "first-" then
        // "second", under that path rather than the uploaded file name.
        Upload("blob", "first-", "partitionIndex", "0", "partitionCount", "2", "relativePath", "parts.txt");
        Upload("blob", "second", "partitionIndex", "1", "partitionCount", "2", "relativePath", "parts.txt");

        Assert.Equal("first-second", File.ReadAllText(DataFile("sub", "parts.txt")));
    }

    [Fact]
    public void ClientUploadGivesTheUploadUrlOfTheFolder()
    {
        site.Get("/UploadClient.aspx?parent=/sub");
        foreach (string id in new[] { "uploadId1", "uploadId2" })
        {
            // Each param element's value must be an absolute upload URL under Root that carries
            // the folder and the session in its query.
            string url = Site.Attribute(System.Text.RegularExpressions.Regex.Match(site.Html, "<param id=\"" + id + "\"[^>]*>").Value, "value");
            Assert.StartsWith(Site.Root + "UploadFiles.aspx?", url);
            var query = HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?')));
            Assert.Equal("/sub", query["path"]);
            Assert.Equal("SessionCookie", query["session"]);
        }

        // Without a parent folder the client page only closes its dialog.
        site.Get("/UploadClient.aspx");
        Assert.Contains("CloseRadDialog();", site.Html);
    }
}
