/*
 * Lists the logged-in user's work reports, filtered by type, and links each one to its detail,
 * edit and delete actions. The first request shows the weekly type. After that the type list's
 * selected text drives the query. Paging and deletion rebind by calling the type-change handler
 * directly, passing null arguments that the handler never reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class CalendarManage_workreport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        // Session keys ignore case, so "username" here reads the same value that "UserName" was
        // checked under above.
        string username = Convert.ToString(Session["username"]);
        if (!IsPostBack)
        {
            Sqlselete selete = new Sqlselete();
            DataSet ds = selete.selectReport(username, "周报");
            grdReport.DataSource = ds;
            grdReport.DataBind();
        }
    }
    protected void lstType_SelectedIndexChanged(object sender, EventArgs e)
    {
        string username = Convert.ToString(Session["username"]);
        string thisType = lstType.SelectedItem.Text;
        Sqlselete selete = new Sqlselete();
        DataSet ds = selete.selectReport(username, thisType);
        grdReport.DataSource = ds;
        grdReport.DataBind();
    }
    protected void btnShow_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString();
        Response.Redirect("wrdetail.aspx?id=" + id);
    }
    protected void grdReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdReport.PageIndex = e.NewPageIndex;
        // Calling the handler rebinds with the currently selected type, so the new page index
        // applies to the filtered list rather than the default one.
        lstType_SelectedIndexChanged(null, null);
    }
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        int id = Convert.ToInt32(e.CommandArgument);
        Response.Redirect("editwr.aspx?id=" + id);
    }
    protected void LinkButton2_Command(object sender, CommandEventArgs e)
    {
        int id = Convert.ToInt32(e.CommandArgument);
        SqlDelete delete = new SqlDelete();
        // The grid is rebound whatever the result, so the list reflects the database after either
        // outcome.
        bool result = delete.deleteWorkReport(id);
        if (result == true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('删除成功！');</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('删除失败，请重试或联系管理员！');</script>");
        }
        lstType_SelectedIndexChanged(null, null);
    }
}
