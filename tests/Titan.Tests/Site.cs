/*
 * Acts as one browser session against the running site. An HttpClient with its own cookie jar
 * keeps the ASP.NET session, and redirects are handled here rather than by the client. Url,
 * Response and Html always hold the last answer. Send makes one request relative to the last URL,
 * Get adds up to five redirects, and Post rebuilds the current page's form from its HTML. Post and
 * PostBack therefore need a page loaded first by Get or a previous Post, while ResetData rewrites
 * the folder that every test shares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A browser of the site started by start.sh: cookies, redirects, and the forms' postbacks.</summary>
public class Site
{
    /// <summary>
    /// TITAN_URL overrides the default local address.
    /// </summary>
    public static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("TITAN_URL") ?? "http://127.0.0.1:8080/");

    /// <summary>The folder that TestFileSystem serves, from the site's web.config.</summary>
    public static readonly string Data = XDocument.Load(Path.Combine(RepoRoot(), "site", "web.config"))
        .Descendants("add").First(a => (string)a.Attribute("key") == "TitanTestData").Attribute("value").Value;

    /// <summary>
    /// Redirects are not followed automatically so that tests can read Location. The cookie
    /// container keeps the session cookie between requests of one instance.
    /// </summary>
    private readonly HttpClient _client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });

    public Site() { _client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/156.0 Safari/537.36"); }

    public Uri Url;
    public HttpResponseMessage Response;
    public string Html;

    static string RepoRoot()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        // Walks up from the test binaries until a folder holds site/web.config. If none does, dir
        // becomes null and Path.Combine throws during static initialization.
        while (!File.Exists(Path.Combine(dir, "site", "web.config")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>Lays out the served folder anew: a.txt, b.txt and sub/c.txt.</summary>
    public static void ResetData()
    {
        // The whole folder is deleted first, so files and folders made by earlier tests do not
        // survive.
        if (Directory.Exists(Data))
            Directory.Delete(Data, true);
        Directory.CreateDirectory(Path.Combine(Data, "sub"));
        File.WriteAllText(Path.Combine(Data, "a.txt"), "hello");
        File.WriteAllText(Path.Combine(Data, "b.txt"), "second file");
        File.WriteAllText(Path.Combine(Data, "sub", "c.txt"), "in sub");
    }

    /// <summary>Sends a request without following its redirect.</summary>
    public HttpResponseMessage Send(string url, HttpContent form = null)
    {
        Url = new Uri(Url ?? Root, url);
        // A form turns the request into a POST, and the call blocks until the answer is read.
        Response = _client.SendAsync(new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Url) { Content = form }).Result;
        Html = Response.Content.ReadAsStringAsync().Result;
        return Response;
    }

    /// <summary>Sends a request and follows its redirects, as a browser does.</summary>
    public string Get(string url, HttpContent form = null)
    {
        Send(url, form);
        // At most five further hops are followed, so a longer chain leaves Response still a
        // redirect.
        for (int i = 0; i < 5 && Response.Headers.Location != null; i++)
            Send(Response.Headers.Location.OriginalString);
        return Html;
    }

    /// <summary>Posts the page's form back with the fields a browser sends, changed by the given ones.</summary>
    public string Post(Dictionary<string, string> fields, string target = "", string argument = "", bool follow = true)
    {
        var values = new Dictionary<string, string>();
        // Only hidden, text, password and checked checkbox inputs are scraped, as a browser sends
        // them. Buttons are not scraped, so callers must name the clicked button in fields, such
        // as "Ok", "OK".
        foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
        {
            string type = Attribute(input.Value, "type"), name = Attribute(input.Value, "name");
            if (name != null && (type == "hidden" || type == "text" || type == "password" || (type == "checkbox" && input.Value.Contains("checked"))))
                values[name] = type == "checkbox" ? "on" : Attribute(input.Value, "value") ?? "";
        }
        // These are set before the caller's fields so that the fields can override them.
        values["__EVENTTARGET"] = target;
        values["__EVENTARGUMENT"] = argument;
        foreach (var field in fields)
        {
            // A null value drops a scraped field from the post.
            if (field.Value == null)
                values.Remove(field.Key);
            else
                values[field.Key] = field.Value;
        }
        // The first form's action is HTML-decoded so that &amp; in its query becomes &.
        string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
        if (!follow)
            return Send(action, new FormUrlEncodedContent(values)).Headers.Location.OriginalString;
        return Get(action, new FormUrlEncodedContent(values));
    }

    /// <summary>
    /// Arguments alternate name and value; an odd count runs past the end of the array.
    /// </summary>
    public string Post(params string[] nameValues)
    {
        var fields = new Dictionary<string, string>();
        for (int i = 0; i < nameValues.Length; i += 2)
            fields[nameValues[i]] = nameValues[i + 1];
        return Post(fields);
    }

    /// <summary>Clicks the element whose __doPostBack target contains the given text.</summary>
    public string PostBack(string targetPart, string argument = null)
    {
        // Matches either a plain quote or &#39;, optionally after a backslash, so postback calls
        // are found both in HTML attributes and inside script strings.
        const string quote = "\\\\?(?:&#39;|')";
        Match m = Regex.Match(Html, "__doPostBack\\(" + quote + "([^&'\\\\]*" + Regex.Escape(targetPart) + "[^&'\\\\]*)" + quote + "," + quote + "([^&'\\\\]*)");
        Assert.True(m.Success, "no postback for " + targetPart);
        // An explicit argument replaces the one found in the page.
        return Post(new Dictionary<string, string>(), m.Groups[1].Value, argument ?? m.Groups[2].Value);
    }

    public static string Attribute(string tag, string name)
    {
        // The first attribute with this name, preceded by whitespace and in double quotes, is
        // taken and HTML-decoded; any other form gives null.
        Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    /// <summary>The value of the input whose name ends with the given text.</summary>
    public string Input(string nameEnd)
    {
        // Matching the end of the name lets tests ignore the prefixes of naming containers; the
        // first match wins.
        Match m = Regex.Match(Html, "<input [^>]*name=\"[^\"]*" + Regex.Escape(nameEnd) + "\"[^>]*>");
        return m.Success ? Attribute(m.Value, "value") : null;
    }

    /// <summary>Signs in through Logon.aspx with TestFileSystem's account.</summary>
    public string SignIn(string returnUrl = null)
    {
        // The return URL is escaped so that it stays a single query value.
        Get("/Logon.aspx" + (returnUrl == null ? "" : "?ReturnUrl=" + Uri.EscapeDataString(returnUrl)));
        return Post("UserName", "bob", "UserPassword", "secret", "LogonBtn", "Log in");
    }
}
