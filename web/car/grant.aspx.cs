/*
 * Lets users with the "car" role power review car booking requests: list them by status, approve,
 * reject, delete and export them to Excel. Page_Load checks login and role power on every request,
 * then binds all statuses on first load. Each action writes through SqlUpdate or SqlDelete and
 * then rebinds the grid with the status chosen in listStatus, so the change shows while the filter
 * is kept. Approval and rejection are refused once the date returned by selectCarDate has passed.
 * grdCar_RowDataBound turns the status codes in the seventh column into readable labels.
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

public partial class car_grant : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        string whichName = "car";
        string username = Session["username"].ToString();
        Sqlselete findAuthor = new Sqlselete();
        try
        {
            // selectRolePowerForUser decides whether this user may use the "car" module; a false
            // result or any exception sends them to the reminder page with action=1.
            bool result = findAuthor.selectRolePowerForUser(username, whichName);
            if (result == false)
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
            // This single string carries quote-comma-quote separators between the three status
            // codes, so one argument stands for unapproved, approved and rejected together; later
            // calls pass the single code from listStatus.
            bind("0','1','2");
        }
    }
     /// <summary>
     /// Binds grdCar to the requests with the given status; any exception leaves the grid as it
     /// was.
     /// </summary>
     public void bind(string status)
    {
        try
        {
            Sqlselete findItems = new Sqlselete();
            DataSet ds = findItems.selectAllCaruseItems(status);
            grdCar.DataSource = ds.Tables[0];
            grdCar.DataBind();
        }
        catch
        {
        }
    }
    /// <summary>
    /// GridView paging needs the new index set and the data bound again; the current status filter
    /// is reused, so paging stays inside the filtered list.
    /// </summary>
    protected void grdCar_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdCar.PageIndex = e.NewPageIndex;
        string whichStatus = listStatus.SelectedValue;
        bind(whichStatus);
    }

    protected void listStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
        string whichStatus = listStatus.SelectedValue;
        bind(whichStatus);
    }
    
    /// <summary>
    /// Approves the request whose id comes in the command argument by setting its status to "1".
    /// </summary>
    protected void LinkButton2_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString().Trim();
        string status = "1";
        Sqlselete findDate = new Sqlselete();
        DateTime date = findDate.selectCarDate(id);
        // Only a booking whose date from selectCarDate is not earlier than now can change status,
        // so a booking whose start has passed stays as it is.
        if (date>=DateTime.Now)
        {
            SqlUpdate updateStatus = new SqlUpdate();
            try
            {
                bool isOk = updateStatus.updateCaruseStatus(id, status);
                if (isOk)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('批准成功！')</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('批准失败，请重试或联系管理员！')</script>");
                }
                // The status variable is reused to rebind with the current filter, so the changed
                // row moves out of or stays in the visible list.
                status = listStatus.SelectedValue;
                bind(status);
            }
            catch
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('当前时间已超过借用开始时间，无法审批！')</script>");
        }
    }
    /// <summary>
    /// Follows the same flow as approval but sets status "2", the rejected state.
    /// </summary>
    protected void LinkButton3_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString().Trim();
        string status = "2";
        Sqlselete findDate = new Sqlselete();
        DateTime date = findDate.selectCarDate(id);
        if (date >= DateTime.Now)
        {
            SqlUpdate updateStatus = new SqlUpdate();
            try
            {
                bool isOk = updateStatus.updateCaruseStatus(id, status);
                if (isOk)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('拒绝成功！')</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('拒绝失败，请重试或联系管理员！')</script>");
                }
                status = listStatus.SelectedValue;
                bind(status);
            }
            catch
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('当前时间已超过借用开始时间，无法审批！')</script>");
        }
    }
    /// <summary>
    /// Deletion has no start-time check, unlike approval and rejection, so past bookings can be
    /// removed too.
    /// </summary>
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString().Trim();
        SqlDelete deleteData = new SqlDelete();
        try
        {
            bool isOk = deleteData.deleteCaruse(id);
            if (isOk)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('删除成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('删除失败，请重试或联系管理员！')</script>");
            }
            string status = listStatus.SelectedValue;
            bind(status);
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
    }
    protected void btnExcel_Click(object sender, EventArgs e)
    {
        toExcelClk();
    }
    /// <summary>
    /// An empty override stops ASP.NET from throwing when grdCar is rendered outside the form
    /// inside ToExcel.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    /// <summary>
    /// Writes the control's rendered HTML as the response with an .xls attachment name, which Excel
    /// opens as a sheet. The meta tag declares UTF-8 to match ContentEncoding, and Response.End
    /// ends the request so no page markup follows the table.
    /// </summary>
    public void ToExcel(Control ctl, string FileName)
    {
        HttpContext.Current.Response.Charset = "gb2312";//设置字符集，建议使用utf-8,因为可以显示更多种文字，gb2312显示的文字有限  
        HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
        Response.Write("<meta http-equiv=Content-Type content=text/html;charset=UTF-8>");
        HttpContext.Current.Response.ContentType = "application/ms-excel";
        HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName + ".xls");
        ctl.Page.EnableViewState = false;
        StringWriter oStringWriter = new StringWriter();
        HtmlTextWriter oHtmlTextWriter = new HtmlTextWriter(oStringWriter);
        ctl.RenderControl(oHtmlTextWriter);
        HttpContext.Current.Response.Write(oStringWriter.ToString());
        HttpContext.Current.Response.End();
    }
    /// <summary>
    /// Paging is switched off and the data bound again, so the export holds every row matching the
    /// filter rather than just the current page.
    /// </summary>
    private void toExcelClk()
    {
        this.grdCar.AllowPaging = false;
        string status = listStatus.SelectedValue;
        bind(status);
        ToExcel(this.grdCar, "carBorrowList");
        this.grdCar.AllowPaging = true;
        bind(status);
    }
    protected void grdCar_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Column index 6 is taken to hold the status: codes "0", "1" and "2" become labels for
            // unapproved, approved and rejected, and any other value stays as it is.
            string s = e.Row.Cells[6].Text.Trim();
            if (s == "0")
            {
                e.Row.Cells[6].Text = "未审批";
            }
            if (s == "1")
            {
                e.Row.Cells[6].Text = "已批准";
            }
            if (s == "2")
            {
                e.Row.Cells[6].Text = "已驳回";
            }
        }
    }
}
