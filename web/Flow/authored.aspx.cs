/*
 * Lists the workflows the logged-in user has authored. Every request binds the first table from
 * selectAllMyAuthoredFlow for the session user to the grid, and skips the bind when no table comes
 * back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Flow_authored : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // return only ends Page_Load; the page still renders, with the alert script and an
            // empty grid.
            return;
        }
        Sqlselete selete = new Sqlselete();
        DataSet ds = selete.selectAllMyAuthoredFlow(Session["username"].ToString());
        if (ds.Tables.Count != 0)
        {
            GridView1.DataSource = ds.Tables[0];
            GridView1.DataBind();
        }
    }
}
