/*
 * Trims the navigation tree for users without the manager role. After a session check, it asks
 * Sqlselete whether the user has that role's power, and when the answer is no it removes the
 * seventh child of the first node.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.SessionState;
public partial class Left : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Response.End stops the request here, so the session read below never runs without a
            // logged-in user.
            Response.End();
        }
        String role = "manager";
        String username = Session["username"].ToString();
        Sqlselete Obj = new Sqlselete();
        try
        {
            Boolean flag = Obj.selectRolePowerForUser(username, role);
            if (!flag)
            {
                TreeView1.Nodes[0].ChildNodes.RemoveAt(6);
            }
        }
        catch
        {
            // Any exception from the role check removes the seventh top-level node instead.
            TreeView1.Nodes.RemoveAt(6);
        }

    }
} 
