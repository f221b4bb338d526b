/*
 * Hooks ASP.NET application and session events: startup calls SRTBranding.BlowCache with each flag
 * value, errors go to the console, and a session ending with a stored cookie logs that cookie off
 * and clears its session entries.
 */
using System;
using System.Web;
using SRT.Titan.Interop;
using System.Collections.Generic;
using System.Web.UI;

namespace ASP
{
public class global_asax : System.Web.HttpApplication {

        private void Application_Start(object sender, EventArgs e)
        {
            SRTBranding.BlowCache(true);
            SRTBranding.BlowCache(false);
        }

        private void Application_End(object sender, EventArgs e)
        {
        }

        private void Application_Error(object sender, EventArgs e)
        {
            Exception exc = Server.GetLastError();
            // The error is not cleared here, so ASP.NET's default error handling still runs.
            Console.WriteLine("APPLICATION ERROR: " + exc);
        }

        private void Session_Start(object sender, EventArgs e)
        {
        }

        private void Session_End(object sender, EventArgs e)
        {
            string cookie = (string)Session["SRTCookie"];
            if (!string.IsNullOrEmpty(cookie))
            {
                // Without an active connection the logoff is skipped, but the three session
                // entries below are still removed.
                ConnectionContext active = SRTPage.GetActiveConnection();
                if (active != null)
                {
                    IServer srv = active.Server;
                    FileSystem fs = srv.CreateFileSystem();
                    fs.Logoff(cookie);
                }
                Session.Remove("UsersHomeDir");
                Session.Remove("CurRemoteDir");
                Session.Remove("SRTCookie");
           }
        }
    }
}
