/*
 * Ends the user's session by clearing it. Action=1 then closes the browser window by script, and
 * any other value redirects to the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
public partial class Logout : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {        
        Session.Clear();      

        if(Convert.ToString(Request["Action"]) == "1")
            Response.Write("<script language=javascript>window.close();</script>");
        else
            Response.Redirect("../Login.aspx");

    }
}
