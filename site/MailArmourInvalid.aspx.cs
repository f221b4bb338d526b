/*
 * Declares a Web Forms page that takes part in session state, exposes its head, script manager and
 * form controls as fields, and wraps the current context's profile and application object in typed
 * properties; warning 1591, missing XML comments on visible members, is off for the whole class.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// MailArmourInvalid class.
    /// </summary>
    public class MailArmourInvalid : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// Head1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        /// ScriptManager control.
        /// </summary>
        protected global::System.Web.UI.ScriptManager ScriptManager;
        
        /// <summary>
        /// form2 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the context's profile is not a
                // DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected new global::ASP.global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException when the running application object is not
                // of the global_asax type.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public MailArmourInvalid() {
        }
        
        protected void Page_Load(object sender, global::System.EventArgs e) {
        }
    }
}
#pragma warning restore 1591
