/// <summary>
/// Serves a page that keeps session state, answers false to the base page's RequiresLogon check,
/// and gives typed access to the request's profile and application instance.
/// </summary>
public class MailArmourNotActivated : global::SRTPage, global::System.Web.SessionState.IRequiresSessionState {
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            // A direct cast, so a profile of any other type throws InvalidCastException instead of
            // returning null.
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            // The application instance is cast the same way, so a different type also throws.
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, global::System.EventArgs e) {
        global::SRT.Titan.Interop.IServer server = base.SRTServer;
    }

    protected override bool RequiresLogon() {
        return false;
    }
}
