/*
 * Lists the current user's own meeting room requests, lets them page through and delete them, and
 * labels each request's status. bind loads the rows for the session user name. It is called on
 * every request, postbacks included, and again after a delete so the grid shows the change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class meetingRoom_allapply : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        // This runs on postbacks too, so each event handler works against a freshly loaded grid.
        bind();
    }

    public void bind()
    {
        string username = Session["username"].ToString().Trim();

        Sqlselete sl = new Sqlselete();
        try
        {
            DataSet ds = sl.selectAllMeetingroomuseWithUsername(username);

            grdMeetingroom.DataSource = ds.Tables[0];
            grdMeetingroom.DataBind();
        }
        catch
        {

        }
    }
    protected void grdMeetingroom_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Paging needs the new index set and the rows bound again.
        grdMeetingroom.PageIndex = e.NewPageIndex;
        bind();
    }
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString();
        SqlDelete sd = new SqlDelete();

        try
        {
            // Deletes by id without looking at the status, so approved requests can also be
            // removed.
            bool b = sd.deleteMeetingroomuse(id);

            if (b == true)
            {
                ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('删除成功！')</script>");
                bind();
            }
            else
            {
                ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('删除失败，请重试或联系管理员。')</script>");
            }
        }
        catch
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
    }
    protected void grdMeetingroom_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The status is read from the Label named Label1 in the row template, and codes "0",
            // "1" and "2" become unapproved, approved and rejected. Each test reads the text
            // already changed by the ones before, so a replaced label never matches a later test.
            Label lb = (Label)e.Row.FindControl("Label1");
            if (lb.Text.Trim() == "0")
            {
                lb.Text = "未审批";
            }
            if (lb.Text.Trim() == "1")
            {
                lb.Text = "审批通过";
            }
            if (lb.Text.Trim() == "2")
            {
                lb.Text = "审批拒绝";
            }
        }
    }
}
