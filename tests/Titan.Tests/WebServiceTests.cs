/*
 * Calls WebService.asmx both as a SOAP 1.1 request and as form posts to its method URLs, on data
 * laid out afresh for each test. The session value is always passed as a parameter rather than
 * through sign-in. Answers are parsed as XML, and each test reads errorCode and result.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using Xunit;

/// <summary>WebService.asmx, over SOAP and as form POSTs to WebService.asmx/Method.</summary>
public class WebServiceTests
{
    readonly Site site = new Site();

    public WebServiceTests()
    {
        Site.ResetData();
    }

    /// <summary>
    /// Posts the named parameters plus the session to one method and parses the whole answer, so a
    /// body that is not XML throws.
    /// </summary>
    XElement Call(string method, params string[] nameValues)
    {
        var fields = new Dictionary<string, string> { { "session", "SessionCookie" } };
        for (int i = 0; i < nameValues.Length; i += 2)
            fields[nameValues[i]] = nameValues[i + 1];
        site.Send("/WebService.asmx/" + method, new FormUrlEncodedContent(fields));
        return XElement.Parse(site.Html);
    }

    [Fact]
    public void ListsAFolderOverSoap()
    {
        // The List request asks for page 0 with count -1.
        string envelope = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
            + "<List xmlns=\"http://titan.org/\"><session>SessionCookie</session><path>/</path><iFilter>0</iFilter><page>0</page><count>-1</count></List>"
            + "</soap:Body></soap:Envelope>";
        var content = new StringContent(envelope, Encoding.UTF8, "text/xml");
        // The SOAPAction header names the method in the service's namespace.
        content.Headers.Add("SOAPAction", "\"http://titan.org/List\"");
        site.Send("/WebService.asmx", content);

        XElement answer = XElement.Parse(site.Html).Descendants("ListResponse").Single();
        Assert.Equal("0", answer.Element("errorCode").Value);
        var result = answer.Element("result").Elements().ToList();
        // The names are sorted because the order of the listing is not checked.
        Assert.Equal(new[] { "a.txt", "b.txt", "sub" }, result.Where(e => e.Name == "Name").Select(e => e.Value).OrderBy(n => n));
        int a = result.FindIndex(e => e.Value == "a.txt");
        // a.txt holds "hello", 5 bytes, and its size is the first FileSize element after its name
        // in the flat result.
        Assert.Equal("5", result.Skip(a).First(e => e.Name == "FileSize").Value);
    }

    [Fact]
    public void ChangesTheFolderTheyName()
    {
        Assert.Equal("0", Call("CreateFolder", "path", "/made").Element("errorCode").Value);
        // a.txt is moved into the new folder under a new name, and then that folder is renamed, so
        // the file ends up at renamed/a2.txt.
        Assert.Equal("0", Call("RenameFile", "origPath", "/a.txt", "destPath", "/made/a2.txt").Element("errorCode").Value);
        Assert.Equal("0", Call("RenameFolder", "origPath", "/made", "destPath", "/renamed").Element("errorCode").Value);
        Assert.Equal("hello", File.ReadAllText(Path.Combine(Site.Data, "renamed", "a2.txt")));

        Assert.Equal("0", Call("DeleteFile", "path", "/b.txt").Element("errorCode").Value);
        // bDelTree true deletes the folder although it still holds a2.txt.
        Assert.Equal("0", Call("DeleteFolder", "path", "/renamed", "bDelTree", "true").Element("errorCode").Value);
        // With b.txt deleted and a.txt moved away, only sub is left.
        Assert.Equal(new[] { "sub" }, Directory.GetFileSystemEntries(Site.Data).Select(Path.GetFileName));
    }

    [Fact]
    public void AnswersPropertiesAndPermissions()
    {
        XElement properties = Call("GetProperties", "path", "/a.txt", "properties", "");
        Assert.Equal("a.txt", properties.Element("result").Element("Name").Value);
        Assert.Equal("5", properties.Element("result").Element("FileSize").Value);

        XElement permissions = Call("GetPermissions", "path", "/a.txt", "perms", "");
        // The permissions string is the fixed value that the test file system returns.
        Assert.Equal("RWADNMRLI", permissions.Element("result").Value);
    }

    [Fact]
    public void ListOfAMissingFolderAnswersMinusOne()
    {
        XElement answer = Call("List", "path", "/missing", "iFilter", "0", "page", "0", "count", "-1");
        // A missing folder answers -1 with no result element.
        Assert.Equal("-1", answer.Element("errorCode").Value);
        Assert.Null(answer.Element("result"));
    }
}
