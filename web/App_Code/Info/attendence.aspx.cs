/*
 * Shows attendance records in a paged grid, filtered by month and branch, and exports the current
 * filter to an Excel download. Page_Load checks the session and the attendence power, then on the
 * first request shows the current month for all branches and fills both filter lists. Bind keeps
 * the filters it was given in ViewState so paging reuses them, and the export turns paging off,
 * rebinds from the filter controls and renders the grid as the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using System.Data.OleDb;

public class Info_attendence : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected CheckBox chkBranch;
    protected DropDownList lstBranch;
    protected CheckBox chkMonth;
    protected DropDownList lstMonth;
    protected Button Button1;
    protected GridView grdAttend;
    protected Button btnExcel;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End ends the request, so the permission check below is reached only with a
        // session user.
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        //权限验证
        string thiskey = "attendence";
        string username = Session["username"].ToString();
        Sqlselete selete = new Sqlselete();

        try
        {
            bool hasall = selete.selectRolePowerForUser(username, thiskey);
            if (hasall == false)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }

        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        //权限验证
        if (!IsPostBack)
        {
            string month;
           // The month text is the year, then 年, then a two-digit month, then 月, so month 3
           // becomes 03; lstAttendenceBind builds its items in this same form.
           month  = DateTime.Now.Year.ToString() + "年" + DateTime.Now.Month.ToString("00") + "月";
           // % is also the value of the first entry in each filter list, so the first view matches
           // choosing that entry for the branch.
           string branch = "%";
            Bind(month, branch);
            lstAttendenceBind();
            lstBranchBind();
        }
    }
    public void Bind(string month, string branch)
    {
        //记下所列的条件，翻页时沿用
        ViewState["month"] = month;
        ViewState["branch"] = branch;
        Sqlselete Selete = new Sqlselete();
        try
        {
            // Any exception from the query is swallowed, leaving the grid as it was.
            DataSet objDS = Selete.selectAllAttendence(month, branch);
            this.grdAttend.DataSource = objDS.Tables[0];
            this.grdAttend.DataBind();
        }
        catch
        {
            
        }
    }
    //读取所有月份
    public void lstAttendenceBind()
    {
        Sqlselete sqlselect = new Sqlselete();
        DataSet objDS = sqlselect.selectAllOndutytime();
        lstMonth.Items.Clear();
        ListItem item = new ListItem();
        item.Text = "所有月份";
        item.Value="%";
        lstMonth.Items.Add(item);
        if (objDS.Tables.Count != 0)
        {
            for (int i = 0;i<objDS.Tables[0].Rows.Count ;i++)
            {
                // Each checkdate is reduced to its month text, and the inner loop counts list
                // items with that text so each month is added once, however many records fall in
                // it.
                DateTime checktime = Convert.ToDateTime(objDS.Tables[0].Rows[i]["checkdate"]);
                string checkdate;
                checkdate = checktime.Year.ToString() + "年" + checktime.Month.ToString("00") + "月";
                //检查是否存在这个月份，月份不重复
                int sames = 0;
                for (int j = 0; j < this.lstMonth.Items.Count; j++)
                {
                    if (checkdate == this.lstMonth.Items[j].Text)
                    {
                        ++sames;
                    }
                }
                if (sames == 0)
                {
                    // Added by text alone, so the item value equals its text, which Button1_Click
                    // passes to Bind as the month.
                    this.lstMonth.Items.Add(checkdate);
                }
            }
        }
    }
      //部门加载
    public void lstBranchBind()
    {
        Sqlselete sqlselect = new Sqlselete();
        DataSet objDS = sqlselect.selectBranch();
        lstBranch.Items.Clear();
        ListItem item = new ListItem();
        item.Text = "所有部门";
        item.Value="%";
        lstBranch.Items.Add(item);
        if (objDS.Tables.Count != 0)
        {
            for (int i = 0;i<objDS.Tables[0].Rows.Count ;i++)
            {
                // Items are added by name, so the value sent to Bind is the branch name, not a
                // branch code.
                this.lstBranch.Items.Add(objDS.Tables[0].Rows[i]["branch"].ToString());
            }
        }
    }
    protected void grdAttendence_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdAttend.PageIndex = e.NewPageIndex;
        string month = (string)ViewState["month"];
        string branch = (string)ViewState["branch"];
        Bind(month, branch);
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        string branch = "";
        string month = "";
        // An unchecked box sends % in place of the selection, the same value as the first entry of
        // each list.
        if (chkBranch.Checked)
        {
            branch = lstBranch.SelectedValue.Trim();
        }
        else
        {
            branch = "%";
        }
        if (chkMonth.Checked)
        {
            month = lstMonth.SelectedValue.Trim(); ;
        }
        else
        {
            month = "%";
        }
        Bind(month, branch);
    }
    protected void btnExcel_Click(object sender, EventArgs e)
    {
        toExcelClk();
    }
    /// <summary>
    /// Left empty so that RenderControl in ToExcel can render the grid on its own without the check
    /// that a server control sits inside a server form.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {

    }
    public void ToExcel(System.Web.UI.Control ctl, string FileName)
    {
        HttpContext.Current.Response.Charset = "gb2312";
        Response.ContentEncoding = System.Text.Encoding.UTF8;
        //解决中文乱码问题
        Response.Write("<meta http-equiv=Content-Type content=text/html;charset=UTF-8>");

        HttpContext.Current.Response.ContentType = "application/ms-excel";
        HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName + ".xls");
        ctl.Page.EnableViewState = false;

        System.IO.StringWriter tw = new System.IO.StringWriter();
        HtmlTextWriter hw = new HtmlTextWriter(tw);

        // The grid is rendered to a string with its current data and written as the whole body;
        // the content type and attachment header make the browser save it as FileName.xls, and
        // Response.End keeps the page itself from being rendered after it.
        ctl.RenderControl(hw);
        HttpContext.Current.Response.Write(tw.ToString());
        HttpContext.Current.Response.End();
    }
    private void toExcelClk()
    {
        // Paging is turned off and the grid rebound from the filter controls so the export holds
        // every matching row, not only the current page.
        grdAttend.AllowPaging = false;
        Button1_Click(null, null);

        ToExcel(grdAttend, "myAttendenceInfo");

        grdAttend.AllowPaging = true;
        Button1_Click(null, null);
    }
}
