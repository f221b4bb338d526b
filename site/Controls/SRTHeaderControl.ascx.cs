/*
 * Header user control: it gives typed access to the request's profile and application instance,
 * and keeps a Preview flag per instance that stays false until a caller sets it; loading does
 * nothing.
 */
using System;
using System.Web.UI;
using System.Web.Profile;
using ASP;

public class Controls_SRTHeaderControl : System.Web.UI.UserControl {

    protected DefaultProfile Profile {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected global_asax ApplicationInstance {
        get { return (global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e) {
    }

    private bool m_preview = false;
    public bool Preview {
        get { return m_preview; }
        set { m_preview = value; }
    }
}
