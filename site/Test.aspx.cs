/*
 * A page with an empty load handler that reports needing no logon, and exposes the context's
 * profile and application instance as their concrete types.
 */
using System;
using System.Timers;
using System.Security.Policy;
using System.Net.Mail;

public class Test : SRTPage, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Hides the inherited Profile; the cast throws InvalidCastException if the context profile is
    /// of another type.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected override bool RequiresLogon()
    {
        return false;
    }
}
