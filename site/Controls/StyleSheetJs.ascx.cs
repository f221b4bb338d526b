/*
 * Decodes a base64 image data URI into a file under ~/Images and returns its site path, or falls
 * back to a fixed theme logo path. Preview picks a separate file name, so preview writes leave the
 * regular logo file untouched. IsImageExtension decides whether the captured type is accepted.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Web.SessionState;

public class StyleSheetJs : System.Web.UI.UserControl
{
   private bool m_preview = false;
   
	protected System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return ((System.Web.Profile.DefaultProfile)(Context.Profile));
		}
	}

	protected ASP.global_asax ApplicationInstance
	{
		get
		{
			return ((ASP.global_asax)(Context.ApplicationInstance));
		}
	}

    public bool Preview
    {
        get
        {
            return m_preview;
        }


        set
        {
            m_preview = value;
        }
    }	
	
    protected void Page_Load(object sender, EventArgs e)
    {            
    }

    protected string WriteBrandedLogoFile(string strImageData)
    {
        // Group 1 captures the image subtype, later used as the file extension, and group 2 the
        // base64 payload.
        Regex regex = new Regex("data:image/(\\w+);base64,(.*)");
        Match m = regex.Match(strImageData);

        if (m.Success == true && IsImageExtension(m.Groups[1].Value))
        {
            string imageType = m.Groups[1].Value;
            string base64Data = m.Groups[2].Value;
            Byte[] binaryData = System.Convert.FromBase64String(base64Data);

            string dir = Server.MapPath("~/Images");
            // For example, "data:image/png;base64,..." with Preview true gives
            // BrandLogo_PREVIEW.png.
            string newImageFileName = "BrandLogo" + ((Preview == true ? "_PREVIEW" : "")) + "." + imageType;
            // FileMode.Create below overwrites any earlier file with this name.
            string path = Path.Combine(dir, newImageFileName);

            // write out the file
            using (FileStream writer = new FileStream(path, FileMode.Create))
            {
                writer.Write(binaryData, 0, binaryData.Length);
            }

            // return out the image path
            return "/Images/" + newImageFileName;
        }

        // Used when the input doesn't match or the type is rejected.
        return "App_Themes/main/Images/applogonheader.gif";


    }

    private static bool IsImageExtension(string extension)
    {
        // Only the extension decides the MIME type; SVG types are refused despite their image/
        // prefix.
        string mimeType = System.Web.MimeMapping.GetMimeMapping("file." + extension);
        return mimeType != null && mimeType.StartsWith("image/", StringComparison.OrdinalIgnoreCase)
            && !mimeType.StartsWith("image/svg", StringComparison.OrdinalIgnoreCase);
    }
}
