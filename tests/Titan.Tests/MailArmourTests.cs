/*
 * Follows a MailArmour recipient through sign-in, account setup and a password reset request
 * against the test server's fixed data for the IDs MA-1 and MA-2. Each test starts with a new Site
 * and so with no session cookie.
 */
using Xunit;

/// <summary>The MailArmour recipient's pages, with TestServer answering.</summary>
public class MailArmourTests
{
    readonly Site site = new Site();

    [Fact]
    public void RecipientSignsInAndReadsTheMessage()
    {
        site.Get("/MailArmour.aspx?MailArmourID=MA-1");
        // The page fills in the recipient's address from the server's data for the given ID.
        Assert.Equal("recipient@customer.example", site.Input("EmailAddress"));

        site.Post("UserPassword", "secret", "LogonBtn", "Log in");

        // A correct password moves the recipient to the message page, which shows the server's
        // fixed dates, sender and a download path built from the ID.
        Assert.Equal("/MailArmourMessage.aspx", site.Url.AbsolutePath);
        Assert.Contains("July 14, 2020", site.Html);
        Assert.Contains("May 21, 2011", site.Html);
        Assert.Contains("[webmaster@vendor.example]", site.Html);
        Assert.Contains("/rest/adhoc.MailArmour/MA-1?", site.Html);
        Assert.Contains("function reloadDownloadFrame()", site.Html);
    }

    [Fact]
    public void AccountSetupWithMatchingPasswordsOpensTheMessage()
    {
        site.Get("/MailArmour.aspx?MailArmourID=MA-2");
        // Account setup reads the ID that the previous visit left in the session, so it must come
        // after MailArmour.aspx in the same Site.
        site.Get("/MailArmourAccountSetup.aspx");
        Assert.Equal("recipient@customer.example", site.Input("AccountEmailAddress"));
        Assert.Contains("name=\"AccountSecurityPhrase\"", site.Html);

        // A matching password and verification create the account and open the message just as
        // signing in does.
        site.Post("AccountSecurityPhrase", "phrase", "AccountPassword", "pw", "AccountVerifyPassword", "pw", "BtnAccountCreate", "Create account");
        Assert.Equal("/MailArmourMessage.aspx", site.Url.AbsolutePath);
    }

    [Fact]
    public void AccountSetupWithPasswordsThatDifferSaysSo()
    {
        // Opened without a MailArmour visit, the address is typed in rather than prefilled.
        site.Get("/MailArmourAccountSetup.aspx");
        site.Post("AccountEmailAddress", "someone@customer.example", "AccountPassword", "pw", "AccountVerifyPassword", "other", "BtnAccountCreate", "Create account");

        // Passwords that differ keep the setup page open with its message instead of calling the
        // server.
        Assert.Equal("/MailArmourAccountSetup.aspx", site.Url.AbsolutePath);
        Assert.Contains("Passwords do not match", site.Html);
    }

    [Fact]
    public void PasswordResetRequestReachesTheSentPage()
    {
        site.Get("/MailArmourResetRequest.aspx");
        site.Post("EmailAddress", "someone@customer.example", "ResetPasswordBtn", "Reset password");

        Assert.Equal("/MailArmourResetRequestSent.aspx", site.Url.AbsolutePath);
    }
}
