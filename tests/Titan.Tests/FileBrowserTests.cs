/*
 * Drives Content.aspx as a browser would, on data laid out afresh and after signing in for each
 * test. Row reads the naming-container id of a listed item from the rendered list. Select and
 * Toolbar post back the events that the row's checkbox and a toolbar item would raise. Enabled
 * tells whether a toolbar command is rendered as a link.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Content.aspx and Download.aspx, on a.txt, b.txt and sub/c.txt.</summary>
public class FileBrowserTests
{
    readonly Site site = new Site();

    public FileBrowserTests()
    {
        Site.ResetData();
        site.SignIn();
    }

    string Row(string name)
    {
        // Finds the item whose name label holds exactly this name and returns its container id,
        // such as ctl03, which later postbacks use to build field names.
        Match m = Regex.Match(site.Html, "RemoteContentListView_(ctl\\d+)_RemoteContentNameLabel_\\d+\">" + Regex.Escape(name) + "<");
        Assert.True(m.Success, name + " is not listed");
        return m.Groups[1].Value;
    }

    void Select(string name)
    {
        string box = "RemoteContentListView$" + Row(name) + "$ItemCheckBox";
        // Posting with the checkbox as event target makes the page react to the selection. Boxes
        // checked earlier are rendered as checked and so are scraped again, so two Select calls
        // keep both items selected.
        site.Post(new Dictionary<string, string> { { box, "on" } }, box);
    }

    void Toolbar(string command)
    {
        // Inside the href the quotes are HTML-encoded as &#39;, and the captured number is the
        // item's postback argument. A disabled item has no such link, so the match fails and the
        // assertion names the command.
        Match m = Regex.Match(site.Html, "data-command=\"" + command + "\" class=\"rtbItem\" href=\"javascript:__doPostBack\\(&#39;RemoteToolbar&#39;,&#39;(\\d+)&#39;");
        Assert.True(m.Success, command + " is not enabled");
        site.Post(new Dictionary<string, string>(), "RemoteToolbar", m.Groups[1].Value);
    }

    bool Enabled(string command)
    {
        // A command counts as enabled only when it is rendered as an anchor.
        return site.Html.Contains("<a data-command=\"" + command + "\"");
    }

    [Fact]
    public void ListsTheHomeFolderWithItsCount()
    {
        // The home folder holds sub, a.txt and b.txt, hence 1 folder and 2 files.
        Assert.Contains("1 folder(s), 2 file(s)", site.Html);
        Row("a.txt");
        Row("sub");
        Assert.Contains("Images/folder.gif", site.Html);
        // b.txt's 11 characters show as size 11.
        Assert.Matches("SizeLabel_\\d+\">11<", site.Html);
    }

    [Fact]
    public void OpensAFolderAndGoesUp()
    {
        // Clicking the row's name link opens the folder.
        site.PostBack("$" + Row("sub") + "$RemoteContentLink");
        Row("c.txt");
        Assert.Equal("/sub", site.Input("RemoteLocationCombobox"));
        Assert.Contains("0 folder(s), 1 file(s)", site.Html);

        Toolbar("up");
        Row("a.txt");
        Assert.Equal("/", site.Input("RemoteLocationCombobox"));
    }

    [Fact]
    public void GoToAPathThatIsNotAFolderShowsTheValidatorMessage()
    {
        Assert.DoesNotContain("The location is not a folder.", site.Html);
        // Go is an image button, and its x and y coordinates are what mark it as clicked. After
        // the refusal the home listing stays, which is why b.txt is still found.
        site.Post("RemoteLocationCombobox", "/a.txt", "Go.x", "1", "Go.y", "1");
        Assert.Contains("The location is not a folder.", site.Html);
        Row("b.txt");

        site.Post("RemoteLocationCombobox", "/sub", "Go.x", "1", "Go.y", "1");
        Row("c.txt");
    }

    [Fact]
    public void ToolbarFollowsTheSelection()
    {
        // With nothing selected, the item commands and "up" (at the root) are not rendered as
        // links.
        Assert.False(Enabled("delete") || Enabled("download") || Enabled("rename") || Enabled("move") || Enabled("up"));
        Assert.True(Enabled("upload") && Enabled("clientupload") && Enabled("newfolder") && Enabled("properties"));

        Select("a.txt");
        // After selecting a file, the commands that create in the current folder are no longer
        // offered.
        Assert.True(Enabled("delete") && Enabled("download") && Enabled("rename") && Enabled("move") && Enabled("properties"));
        Assert.False(Enabled("upload") || Enabled("newfolder"));
    }

    [Fact]
    public void DeletesTheSelectedItems()
    {
        Select("a.txt");
        Select("sub");
        Toolbar("delete");

        // Deleting a.txt and sub leaves only b.txt.
        Assert.Contains("0 folder(s), 1 file(s)", site.Html);
        Assert.False(File.Exists(Path.Combine(Site.Data, "a.txt")));
        Assert.False(Directory.Exists(Path.Combine(Site.Data, "sub")));
    }

    [Fact]
    public void DownloadsAFileFromItsName()
    {
        site.PostBack("$" + Row("b.txt") + "$RemoteContentLink");
        // Opening a file's name does not navigate; it writes the script that reloads the download
        // frame, and Download.aspx then serves the bytes.
        Assert.Contains("reloadDownloadFrame();", site.Html);

        site.Get("/Download.aspx");
        Assert.Equal("second file", site.Html);
        Assert.Contains("b.txt", site.Response.Content.Headers.GetValues("Content-Disposition").First());
    }

    [Fact]
    public void DownloadsASelectedFolderAsAZip()
    {
        Select("sub");
        Toolbar("download");
        Assert.Contains("reloadDownloadFrame();", site.Html);

        // Send is used because the zip answer must be read as it is, without following anything.
        site.Send("/Download.aspx");
        Assert.Equal("application/zip", site.Response.Content.Headers.ContentType.MediaType);
        using (var zip = new ZipArchive(site.Response.Content.ReadAsStreamAsync().Result))
        using (var reader = new StreamReader(zip.GetEntry("c.txt").Open()))
            Assert.Equal("in sub", reader.ReadToEnd());
    }

    [Fact]
    public void LogoutEndsTheSessionOnTheLogonPage()
    {
        // The logout command leads to the logon page.
        Toolbar("logout");
        Assert.Equal("/Logon.aspx", site.Url.AbsolutePath);

        // After logout the old session cookie no longer opens the content page; the request is
        // redirected to the logon page.
        site.Send("/Content.aspx");
        Assert.StartsWith("/Logon.aspx", site.Response.Headers.Location.OriginalString);
    }
}
