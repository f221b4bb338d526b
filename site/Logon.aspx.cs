/*
 * Runs the logon form. On load it refreshes branding, checks the WebUI module and can switch off
 * browser autocomplete. On click it logs on through the server's file system, stores the result in
 * session and then redirects or shows the server's error text. Both handlers log exceptions
 * instead of rethrowing them.
 */
using System;
using System.Web;
using System.Web.UI;

using SRT.Titan.Interop;

public partial class Logon : SRTPage
{
	protected new System.Web.Profile.DefaultProfile Profile
	{
		get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
	}

	protected new ASP.global_asax ApplicationInstance
	{
		get { return (ASP.global_asax)Context.ApplicationInstance; }
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		try
		{
			SRTBranding.BlowCache(false);

			ValidateModule("WebUI");

			IServer server = SRTServer;

			if (server != null)
			{
				string noautocomplete = server.Params["WebUINoAutoComplete"];

				if (noautocomplete == "1")
					form1.Attributes.Add("autocomplete", "off");
			}
		}
		catch (Exception ex)
		{
			LogException(ex);
		}
	}

	protected override bool RequiresLogon()
	{
		return false;
	}

	protected void LogonBtn_Click(object sender, EventArgs e)
	{
		try
		{
			IServer s = SRTServer;

			FileSystem fileSystem = s.CreateFileSystem();

			if (fileSystem != null)
			{
				// A disabled box means "anonymous" for the user name and an empty password.
				string username = UserName.Enabled ? UserName.Text : "anonymous";
				string password = UserPassword.Enabled ? UserPassword.Text : "";
				// Tries REMOTE_ADDR, then UserHostAddress, and finally an empty string, so Logon
				// never receives null.
				string ipAdress = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];

				if (string.IsNullOrEmpty(ipAdress))
					ipAdress = HttpContext.Current.Request.UserHostAddress;

				if (string.IsNullOrEmpty(ipAdress))
					ipAdress = "";

				IServerAPIResult result = fileSystem.Logon(username, password, ipAdress, "");

				if (result.ErrorCode == 0)
				{
					Session["SRTCookie"] = result.Result;
					string returnUrl = "~/Content.aspx";
					string requestedUrl = Request["ReturnUrl"];
					// A ReturnUrl that fails IsLocalUrl is ignored, and the user goes to
					// Content.aspx.
					if (!string.IsNullOrEmpty(requestedUrl) && IsLocalUrl(requestedUrl))
					{
						returnUrl = requestedUrl;
					}
					// Passing false keeps the current request running, so no ThreadAbortException
					// reaches the catch.
					Response.Redirect(returnUrl, false);
				}
				else
				{
					LogonErrorMessage.Text = s.GetErrorMessage(result.ErrorCode);
					LogonErrorMessage.Enabled = true;
					LogonErrorMessage.Visible = true;
				}
			}
		}
		catch (Exception ex)
		{
			LogException(ex);
		}
	}

	private static bool IsLocalUrl(string url)
	{
		if (string.IsNullOrEmpty(url))
			return false;

		foreach (char c in url)
		{
			if (char.IsControl(c) || char.IsWhiteSpace(c))
				return false;
		}

		if (url.StartsWith("~/"))
			return true;

		if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
			return false;

		Uri uri;
		return Uri.TryCreate(url, UriKind.Relative, out uri);
	}

	protected void LogonErrorMessage_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
	{
		// Always reports invalid, so the validator only carries the logon error message.
		args.IsValid = false;
	}
}
