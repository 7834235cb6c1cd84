/*
 * Shows the logged-in user's huiqian list in a paged grid and sends a clicked row on to
 * huiqianDetail.aspx. Requests without a session get an alert, and the top frame is sent to the
 * login page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Flow_FlowHqList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Ending the response here means BindFlow is never reached without a session.
            Response.End();
        }
        BindFlow();
    }
    protected void BindFlow()
    {
        string username = Session["username"].ToString();
        Sqlselete hq = new Sqlselete();
        DataSet ds = hq.selectHuiqianList(username);
        if (ds.Tables.Count != 0)
        {
            GridView1.DataSource = ds.Tables[0];
            GridView1.DataBind();
        }    
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView1.PageIndex = e.NewPageIndex;
        // Rebinds the grid so it is drawn again at the new page index.
        this.BindFlow();
    }
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        // The row gives hqid in CommandName and sr in CommandArgument, and both go into the query
        // string unchanged.
        string hqid = e.CommandName;
        string sr = e.CommandArgument.ToString();
        Response.Redirect("huiqianDetail.aspx?hqid=" + hqid+"&sr="+sr);
    }
}
