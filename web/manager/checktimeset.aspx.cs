/*
 * Lets a logged-in user with the manager role list, add and delete check time periods in the grid
 * grdCheck. Page_Load checks the session and role, then calls Bind on every request, postbacks
 * included. Each handler calls its insert or delete helper, queues an alert script and rebinds so
 * the grid shows the current rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class manager_checktimeset : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)//记住跳转的标志
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Ends the response so nothing below runs for a user who is not logged in.
            Response.End();
        }
        string role = "manager";
        //判断权限
        string username = Session["username"].ToString();
        Sqlselete sql = new Sqlselete();
        try
        {
            bool success = sql.selectRolePowerForUser(username, role);
            if (!success)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        Bind();
    }
    //初始化数据集
    protected void Bind()
    {
        Sqlselete sql = new Sqlselete();
        DataSet ds = sql.selectAllCheckTime();
        // If no table comes back, the grid is not bound and keeps its previous contents.
        if (ds.Tables.Count != 0)
        {
            grdCheck.DataSource = ds.Tables[0];
            grdCheck.DataBind();
        }
    }
    //删除某个时间段
    protected void lkbtn_Command(object sender, CommandEventArgs e)
    {
        // The row id comes from the button's CommandName, not its CommandArgument.
        string id = e.CommandName;
        SqlDelete sqldel = new SqlDelete();
        bool success = sqldel.deleteCheckTimeWithID(id);
        if (success)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('删除成功！')</script>");
            Bind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('删除失败，请重试或联系管理员！')</script>");
            Bind();
        }
    }
    //页面跳转
    protected void grdCheck_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The data source is not kept across postbacks, so the grid is rebound after its page
        // index changes.
        grdCheck.PageIndex = e.NewPageIndex;
        Bind();
    }
    //增加时间段
    protected void Button1_Click(object sender, EventArgs e)
    {
        string checkName = txtName.Text.Trim();
        // Joins the list texts into a time-only string such as "8:30:00", which Convert.ToDateTime
        // reads as 08:30 on today's date.
        DateTime start = Convert.ToDateTime(lstHourOn.SelectedItem.Text + ":" + lstMinOn.SelectedItem.Text + ":00");
        DateTime end = Convert.ToDateTime(lstHourOff.SelectedItem.Text + ":" + lstMinOff.SelectedItem.Text + ":00");
        SqlInsert sqlins = new SqlInsert();
        bool success = sqlins.insertCheckTime(checkName, start, end);
        if (success)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('增加成功！')</script>");
            Bind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('增加失败，请重试或联系管理员！')</script>");
            // The grid is rebound on failure as well, so it always shows what is stored.
            Bind();
        }
    }
}
