/*
 * On each load, calls SRTBranding.BlowCache(true) and answers false to SRTPage's RequiresLogon
 * hook. Implementing IRequiresSessionState gives the page read-write session state.
 */
using System;
using System.Configuration.Provider;
using System.Data.Common;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;
using System.Web;
using System.Web.Caching;
using System.Web.Configuration;
using System.Web.Hosting;
using System.Web.Mail;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.MobileControls;
using System.Web.UI.MobileControls.Adapters;
using System.Web.UI.WebControls;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Runtime.Remoting;


/// <summary>
/// Summary description for BrandingPreview
///</summary>
public class BrandingPreview : global::SRTPage, global::System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Casts Context.Profile to DefaultProfile; the cast throws InvalidCastException if the runtime
    /// profile is another type.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Casts the current HttpApplication to ASP.global_asax, throwing InvalidCastException on any
    /// other type.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// There is no IsPostBack check, so postbacks run BlowCache again too.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        SRTBranding.BlowCache(true);
    }
    
    protected override bool RequiresLogon() {
        return false;
    }
}
