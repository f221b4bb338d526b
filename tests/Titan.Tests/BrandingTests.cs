/*
 * Fetches branding pages through Site and compares single CSS rule bodies, the logo's content type
 * and plain pages' status codes.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The branding styles, the logo, and the pages that every site has.</summary>
public class BrandingTests
{
    readonly Site site = new Site();

    string Style(string selector)
    {
        // The match needs exactly one space around the braces. When no rule matches, the failed
        // group yields an empty string, so a missing rule makes the assertion fail rather than
        // throw.
        return Regex.Match(site.Html, Regex.Escape(selector) + " \\{ ([^}]*) \\}").Groups[1].Value;
    }

    [Fact]
    public void PagesCarryTheServersBranding()
    {
        site.Get("/Logon.aspx");
        Assert.Equal("background-image: url('App_Themes/main/Images/applogonheader.gif');", Style(".srtcls_header"));
        Assert.Equal("background-color: #FFFFFF;", Style("body"));
        Assert.Equal("background-color: #FFFFFF;", Style(".logonfooter"));
        Assert.Contains("Authorized use only.", site.Html);
        Assert.Contains("Images/applogo_sm_logon.gif", site.Html);
    }

    [Fact]
    public void PreviewCarriesThePreviewBrandingAndItsLogo()
    {
        site.Get("/BrandingPreview.aspx");
        Assert.Equal("background-image: url('/Images/BrandLogo_PREVIEW.gif');", Style(".srtcls_header"));
        Assert.Equal("background-color: #E8EEF4;", Style("body"));
        Assert.Equal("background-color: #C0C0C0;", Style(".logonfooter"));

        // Send does not follow redirects, so the logo must be served directly as a GIF.
        Assert.Equal("image/gif", site.Send("/Images/BrandLogo_PREVIEW.gif").Content.Headers.ContentType.MediaType);
    }

    [Theory]
    [InlineData("/WebUINotActivated.aspx")]
    [InlineData("/Test.aspx")]
    public void PlainPagesAnswer(string page)
    {
        // A 200 without a redirect shows that these pages open without signing in.
        Assert.Equal(200, (int)site.Send(page).StatusCode);
    }
}
