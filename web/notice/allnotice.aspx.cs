/*
 * Lists every notice in a paged grid for any logged-in user and sends the reader to
 * viewnotice.aspx for the chosen one. Bind reloads all notices on every request, and paging sets
 * the new page index before rebinding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class notice_allnotice : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        Bind();
    }
    protected void Bind()
    {
        try
        {
            Sqlselete select = new Sqlselete();
            DataSet ds = select.selectAllNotice();
            GridView1.DataSource = ds.Tables[0] ;
            GridView1.DataBind();
        }
        catch { }
    }
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        // The link's CommandName carries the notice ID.
        string noticeID = e.CommandName;
        Response.Redirect("viewnotice.aspx?noticeID=" + noticeID);
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView1.PageIndex = e.NewPageIndex;
        Bind();
    }
}
