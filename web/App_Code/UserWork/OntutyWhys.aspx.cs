/*
 * Guards a page by checking on each load for a session user name and, if it is missing, sending
 * browser script that shows an alert and opens the login page in the top window.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public class UserWork_OntutyWhys : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    protected global::System.Web.UI.WebControls.Label Label1;
    
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    
    protected global::System.Web.UI.WebControls.Button Button1;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e) {
        // Using top.location sends the whole window to login, not just this frame, and the server
        // still renders the rest of the page afterwards.
        if (Session["UserName"] == null) {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
        }
    }

    protected void Button1_Click(object sender, EventArgs e) {
    }
}
