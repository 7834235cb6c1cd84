/*
 * Declares an ASP.NET Web Forms page with one server form, typed shortcuts to the request's
 * profile and application, and an empty load handler.
 */
namespace ASP {

    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// IRequiresSessionState makes ASP.NET load writable session state before this page runs.
    /// </summary>
    public class kq_kqcard : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// The explicit cast throws if the configured profile is not DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected void Page_Load(object sender, EventArgs e) {
        }
    }
}
