/*
 * Calls the path and size rules directly, without the site.
 */
using Xunit;

/// <summary>The rules under the file browser's jobs, called directly.</summary>
public class RulesTests
{
    [Theory]
    [InlineData("/", null)]
    [InlineData("/sub", "/")]
    [InlineData("/sub/", "/")]
    [InlineData("/sub/deep", "/sub/")]
    [InlineData(null, null)]
    public void ParentDirectory(string path, string parent)
    {
        // The root and null have no parent. Other paths give a parent that ends with a slash, and
        // a trailing slash on the input does not change the result.
        Assert.Equal(parent, RemoteContentProvider.GetParentDirectory(path));
    }

    [Theory]
    [InlineData(999, "999")]
    [InlineData(1000, "1,000")]
    [InlineData(2048, "2 KB")]
    [InlineData(1024 * 1000, "1,000 KB")]
    public void SizeIsShownInBytesThenKilobytes(long bytes, string shown)
    {
        // A null record builds an element without server data, so only ByteSize feeds Size: 999
        // and 1000 stay in bytes, while 2048 shows as 2 KB.
        var element = new FileElement((SRT.Titan.Interop.DataRecord)null) { ByteSize = bytes };
        Assert.Equal(shown, element.Size);
    }
}
