/*
 * Checks that a page requiring logon sends the visitor to Logon.aspx and back after sign-in, and
 * that a return URL pointing off the site is ignored.
 */
using System.Collections.Generic;
using Xunit;

public class SignInTests
{
    [Fact]
    public void PageThatRequiresLogonSendsToLogonAndBackAfterSignIn()
    {
        Site.ResetData();
        var site = new Site();
        site.Send("/Content.aspx");
        // The redirect itself carries the page to return to.
        Assert.Equal("/Logon.aspx?ReturnUrl=/Content.aspx", site.Response.Headers.Location.OriginalString);
        // The redirect's body must not leak the listing.
        Assert.DoesNotContain("a.txt", site.Html);

        site.Get("/Content.aspx");
        site.Post("UserName", "bob", "UserPassword", "secret", "LogonBtn", "Log in");

        Assert.Equal("/Content.aspx", site.Url.AbsolutePath);
        Assert.Contains(">a.txt</span>", site.Html);
    }

    [Fact]
    public void ReturnUrlThatIsNotLocalIsIgnored()
    {
        var site = new Site();
        site.Get("/Logon.aspx?ReturnUrl=" + System.Uri.EscapeDataString("//other.example/x"));
        var fields = new Dictionary<string, string> { { "UserName", "bob" }, { "UserPassword", "secret" }, { "LogonBtn", "Log in" } };

        // With follow off, Post returns the redirect target: a protocol-relative address is
        // replaced by the content page.
        Assert.Equal("/Content.aspx", site.Post(fields, follow: false));
    }
}
