/*
 * Lets a user holding the meetingroom role review meeting-room bookings in a paged grid filtered
 * by status, approve, reject or delete them, and export the grid to Excel. Page_Load checks login
 * and role first. Every later action rereads listStatus and calls bind, so the grid shows the
 * change. Approve and reject refuse a booking whose start time has passed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class meetingRoom_grant : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no session user, a script sends the top window to the login page and Response.End
        // stops the request.
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        string roleCode = "meetingroom";
        string username = Session["username"].ToString();

        Sqlselete sl = new Sqlselete();
        try
        {
            // A false answer and any exception from the role lookup both redirect to the reminder
            // page.
            bool b = sl.selectRolePowerForUser(username, roleCode);
            if (b == false)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        if (!IsPostBack)
        {
            // The first load passes the codes 0, 1 and 2 joined by quote-comma-quote in one
            // string; later binds pass the single listStatus value.
            bind("0','1','2");
        }
    }

    /// <summary>
    /// Binds the first result table; any error is swallowed and leaves the grid as it was.
    /// </summary>
    public void bind(string status)
    {
        Sqlselete sl = new Sqlselete();
        try
        {
            DataSet ds = sl.selectAllMeetingroomuseWithStatus(status);
            grdMeetingroom.DataSource = ds.Tables[0];
            grdMeetingroom.DataBind();
        }
        catch
        {

        }
    }
    protected void listStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
        string status = listStatus.SelectedValue;
        bind(status);
    }
    protected void grdMeetingroom_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdMeetingroom.PageIndex = e.NewPageIndex;
        string status = listStatus.SelectedValue;
        bind(status);
    }
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString();
        SqlDelete sd = new SqlDelete();

        // Unlike approve and reject, deletion has no start-time check, and the grid is rebound
        // whatever the outcome.
        bool b = sd.deleteMeetingroomuse(id);

        if (b == true)
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('删除成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('删除失败，请重试或联系管理员！')</script>");
        }

        string status = listStatus.SelectedValue;
        bind(status);
    }
    protected void LinkButton2_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString();

        Sqlselete sl = new Sqlselete();
        DateTime dt=sl.selectroomDate(id);

        // Proceeds only while the booking start is now or later. A booking starting at 09:00 can
        // be approved at 08:59 but not at 09:01; in that case only the alert shows and no rebind
        // happens.
        if(dt >= DateTime.Now)
        {
            string status = "1";
            SqlUpdate su = new SqlUpdate();
            bool b = su.updateMeetingroomuseStatus(id, status);

            if (b == true)
            {
                ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('批准成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('批准失败，请重试或联系管理员！')</script>");
            }
            status = listStatus.SelectedValue;
            bind(status);
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('当前时间已超过借用开始时间，无法审批！')</script>");
        }
    }
    protected void LinkButton3_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString();

        Sqlselete sl = new Sqlselete();
        DateTime dt = sl.selectroomDate(id);

        if (dt >= DateTime.Now)
        {
            // Status 2 is the rejected code and 1 the approved one, matching the labels set in
            // RowDataBound.
            string status = "2";
            SqlUpdate su = new SqlUpdate();
            bool b = su.updateMeetingroomuseStatus(id, status);

            if (b == true)
            {
                ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('拒绝成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('拒绝失败，请重试或联系管理员！')</script>");
            }
            status = listStatus.SelectedValue;
            bind(status);
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('当前时间已超过借用开始时间，无法审批！')</script>");
        }
    }
    protected void btnExcel_Click(object sender, EventArgs e)
    {
        toExcelClk();
    }

    /// <summary>
    /// Left empty so that RenderControl on the grid in ToExcel does not throw for a control
    /// rendered outside the server form.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {

    }
    /// <summary>
    /// Writes a meta tag, sets an Excel content type and an attachment named FileName plus .xls,
    /// then renders the control as HTML into the response and ends the request.
    /// </summary>
    public void ToExcel(Control ctl, string FileName)
    {
        HttpContext.Current.Response.Charset = "gb2312";
        Response.ContentEncoding = System.Text.Encoding.UTF8;
        Response.Write("<meta http-equiv=Content-Type content=text/html;charset=UTF-8>");

        HttpContext.Current.Response.ContentType = "application/ms-excel";
        HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName + ".xls");
        ctl.Page.EnableViewState = false;
        StringWriter sw = new StringWriter();
        HtmlTextWriter hw = new HtmlTextWriter(sw);
        ctl.RenderControl(hw);
        HttpContext.Current.Response.Write(sw.ToString());
        HttpContext.Current.Response.End();
    }

    private void toExcelClk()
    {
        // Paging is switched off and the grid rebound so that the export holds every row of the
        // current filter.
        grdMeetingroom.AllowPaging = false;

        string status = listStatus.SelectedValue;
        bind(status);

        ToExcel(grdMeetingroom, "carBorrowList");
        grdMeetingroom.AllowPaging = true;
        bind(status);
    }
    protected void grdMeetingroom_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Column 6 holds the raw status code. The codes 0, 1 and 2 become the not-reviewed,
            // approved and rejected labels; any other text is left as is.
            string lb = e.Row.Cells[6].Text.Trim();
            if (lb == "0")
            {
                e.Row.Cells[6].Text = "未审批";
            }
            if (lb == "1")
            {
                e.Row.Cells[6].Text = "已批准";
            }
            if (lb == "2")
            {
                e.Row.Cells[6].Text = "已驳回";
            }
        }
    }
}
