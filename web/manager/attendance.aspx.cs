/*
 * Lists check-in records for the signed-in manager's staff over a date range and can export them
 * as an Excel download. The first load puts today in both date boxes and runs btnSel_Click, which
 * paging and export also reuse. btnSel_Click builds a quoted username list from
 * selectAllEmpInfoByRole and passes it with the range to selectAllEmpDayCheck. For a one-day
 * search, BindKqDidNot lists the staff with no record that day. Export turns paging off, rebinds,
 * writes the rendered grid as the response and ends it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.IO;

public partial class manager_attendance : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        string rolename = "manager";
        string username = Session["username"].ToString();
        Sqlselete selectrole = new Sqlselete();
        try
        {
            bool ch = selectrole.selectRolePowerForUser(username, rolename);
            if (ch == false)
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
            // Both boxes get the same yyyy-MM-dd text, so the first load is a one-day search and
            // shows the missing list.
            txtStartTime.Text = DateTime.Today.ToString("yyyy-MM-dd");
            txtEndTime.Text = DateTime.Today.ToString("yyyy-MM-dd");
            btnSel_Click(null, null);
        }
    }

    protected void grdAttendence_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdAttendence.PageIndex = e.NewPageIndex;
        // The search runs again with the new page index so the grid is filled for that page.
        btnSel_Click(null, null);
    }
    protected void btnExcel_Click(object sender, EventArgs e)
    {
        toExcelClk();
    }

    /// <summary>
    /// Left empty so rendering the grid on its own in ToExcel does not fail the framework's
    /// server-form check.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    public void ToExcel(Control ctl, string FileName)
    {
        HttpContext.Current.Response.Charset = "gb2312";
        Response.ContentEncoding = System.Text.Encoding.UTF8;
        // The meta tag is written before the rendered grid, so it ends up at the top of the
        // downloaded file.
        Response.Write("<meta http-equiv=Content-Type content=text/html;charset=UTF-8>");

        // The HTML table is served with an Excel content type and an attachment name of FileName
        // plus .xls, so the browser saves it as a spreadsheet.
        HttpContext.Current.Response.ContentType = "application/ms-excel";
        HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName + ".xls");
        ctl.Page.EnableViewState = false;

        StringWriter tw = new StringWriter();
        HtmlTextWriter hw = new HtmlTextWriter(tw);
        // The control is rendered into a string first; that markup becomes the response body, and
        // Response.End stops the rest of the page from being written.
        ctl.RenderControl(hw);

        HttpContext.Current.Response.Write(tw.ToString());
        HttpContext.Current.Response.End();
    }


    private void toExcelClk()
    {
        // Paging is turned off before rebinding, so every row in the range is rendered into the
        // file, not only the current page.
        grdAttendence.AllowPaging = false;
        btnSel_Click(null, null);
        ToExcel(grdAttendence, "AttendenceInfo");
        grdAttendence.AllowPaging = true;
        btnSel_Click(null, null);
    }


    protected void btnSel_Click(object sender, EventArgs e)
    {
        DateTime startTime = DateTime.Now;
        DateTime endTime = DateTime.Now;
        try
        {
            startTime = Convert.ToDateTime(txtStartTime.Text);
            // One day is added to the end so the upper bound reaches the start of the next day;
            // with both boxes at today, the range runs from midnight today to midnight tomorrow.
            endTime = Convert.ToDateTime(txtEndTime.Text).AddDays(1);
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请输入正确的日期！')</script>");
            return;
        }

        string username = Session["username"].ToString().Trim();
        Sqlselete selectEmp = new Sqlselete();
        DataSet ds = selectEmp.selectAllEmpInfoByRole(username);
        // With no staff there is nothing to list, and cutting the last comma from an empty list would throw.
        if (ds.Tables[0].Rows.Count == 0)
        {
            return;
        }

        string allDeptEmp = "";
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            allDeptEmp = allDeptEmp + "'" + ds.Tables[0].Rows[i]["UserName"].ToString().Replace("'", "''") + "',";
        }
        allDeptEmp = allDeptEmp.Remove(allDeptEmp.Length - 1);

        // The grid is bound without checking the table count, so the query must return at least
        // one table.
        DataSet ds1 = selectEmp.selectAllEmpDayCheck(startTime, endTime, allDeptEmp);
        grdAttendence.DataSource = ds1.Tables[0];
        grdAttendence.DataBind();


        if (txtStartTime.Text == txtEndTime.Text) //如果只查询一天
        {
            // The comparison is on the raw text, so the same day typed in two formats counts as a
            // range and hides the list.
            Label1.Visible = true;
            lstKqDidnot.Visible = true;
            BindKqDidNot(ds);
        }
        else
        {
            Label1.Visible = false;
            lstKqDidnot.Visible = false;
            // Clearing the items keeps names from an earlier one-day search from staying in the
            // hidden list.
            lstKqDidnot.Items.Clear();
        }
    }


    protected void BindKqDidNot(DataSet all)
    {
        // Checks each staff row through selectIsExistSomeoneCheck against the start date and adds
        // the Name of each user without a record; it uses the start text, not the shifted end.
        Sqlselete select = new Sqlselete();
        lstKqDidnot.Items.Clear();
        for (int i = 0; i < all.Tables[0].Rows.Count; i++)
        {
            if (!select.selectIsExistSomeoneCheck(all.Tables[0].Rows[i]["UserName"].ToString(), Convert.ToDateTime(txtStartTime.Text)))
            {
                lstKqDidnot.Items.Add(all.Tables[0].Rows[i]["Name"].ToString());
            }
        }
    }
}
