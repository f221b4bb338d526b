/*
 * Tests QuickSend links against the test file system's link and password. The tests cover the path
 * from the link through the password page to the page that offers the file and its download. They
 * also check that a wrong password or an unknown link lands on the logon or invalid pages.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>QuickSend links, with TestFileSystem's link AA-12-BB and its password joshua.</summary>
public class QuickSendTests
{
    readonly Site site = new Site();

    [Fact]
    public void LinkWithItsPasswordDownloadsItsFile()
    {
        Site.ResetData();
        // The link's file is served from hello.txt's content, while the page shows the link's own
        // file name.
        File.WriteAllText(Path.Combine(Site.Data, "hello.txt"), "quick link content");
        site.Get("/QuickSend.aspx?QuickLink=AA-12-BB");
        Assert.Equal("/QuickSendLogon.aspx", site.Url.AbsolutePath);

        // The correct password returns to QuickSend.aspx, which now shows the file's name and
        // expiry from the session.
        site.Post("PassWord", "joshua", "btnLogin", "Open");
        Assert.Equal("/QuickSend.aspx", site.Url.AbsolutePath);
        Assert.Contains("Sales 2009 Report.txt", site.Html);
        Assert.Contains("July 14, 2020", site.Html);

        site.Post("DownloadButton", "Download");
        Assert.Contains("reloadDownloadFrame();", site.Html);
        site.Get("/Download.aspx");
        Assert.Equal("quick link content", site.Html);
        // The download is named after the link's file name, with spaces percent-encoded, not after
        // hello.txt.
        Assert.Contains("Sales%202009%20Report.txt", site.Response.Content.Headers.GetValues("Content-Disposition").First());
    }

    [Fact]
    public void WrongPasswordShowsTheServersMessage()
    {
        site.Get("/QuickSend.aspx?QuickLink=AA-12-BB");
        site.Post("PassWord", "guess", "btnLogin", "Open");

        // A wrong password keeps the logon page and shows the server's message text.
        Assert.Equal("/QuickSendLogon.aspx", site.Url.AbsolutePath);
        Assert.Contains("Error Message here.", site.Html);
    }

    [Fact]
    public void UnknownLinkIsInvalidAndTheTestLinkAnswersTheAccessTest()
    {
        site.Get("/QuickSend.aspx?QuickLink=NO-SUCH");
        Assert.Equal("/QuickSendInvalid.aspx", site.Url.AbsolutePath);
        Assert.Contains("not valid", site.Html);

        // A separate Site starts a new session, so no link stored from the first request carries
        // over.
        var test = new Site();
        test.Get("/QuickSend.aspx?QuickLink=test");
        Assert.Contains("QuickSend Access Test Successful!", test.Html);
    }
}
