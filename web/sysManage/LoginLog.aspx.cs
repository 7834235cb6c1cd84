/*
 * Lists the LoginInfo records in a paged grid, lets the user tick rows to delete them, and exports
 * the whole table as an Excel download. Page_Load first requires a session user and the "login"
 * role permission, then binds the grid on the first load only. The pager and delete handlers
 * rebind afterwards. Bind is the one path that reloads data, and it reads both the pager state and
 * GridView1.AllowPaging. That is why the export turns paging off and rebinds, so that every row is
 * rendered instead of one page.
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
using System.Data.SqlClient;

using System.Text;

public partial class sysManage_LoginLog : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // No session user means nobody is logged in, so the script sends the top frame to the
        // login page and Response.End stops the request.
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        string action = "login";

        string username = Session["username"].ToString();
        Sqlselete s = new Sqlselete();
        // A false permission result and an exception during the check both end at the same
        // reminder page.
        try
        {
            bool power= s.selectRolePowerForUser(username, action);
            if (!power)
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
            if (Session["UserName"] == null)
            {
                Response.Write("<script language=javascript>alert('请先登录!');window.location.href='../Login.aspx'</script>");
                return;
            }
            Bind();
        }
    }
    /// <summary>
    /// Reloads all LoginInfo rows, newest LoginID first. The number column is filled over the whole
    /// table before paging, so numbering runs across pages: with a PageSize of 10, the second page
    /// shows 11 to 20.
    /// </summary>
    public void Bind()
    {
        DataSet ds = new DataSet();
        sysSelect s1 = new sysSelect();
        string select = "select * from LoginInfo order by loginid desc";
        ds = s1.SelectInfo(select);

        DataTable myDT = new DataTable();

        myDT = ds.Tables[0];
        myDT.Columns.Add("number", Type.GetType("System.String"));
        for (int i = 0; i < myDT.Rows.Count; i++)
        {
            myDT.Rows[i]["number"] = (i + 1).ToString();
        }
        DataView dr = ds.Tables[0].DefaultView;
        PagedDataSource objPds1 = new PagedDataSource();
        AspNetPager1.RecordCount = dr.Count;
        objPds1.DataSource = dr;
        objPds1.AllowPaging = GridView1.AllowPaging;
        // AspNetPager1 counts pages from 1 while PagedDataSource counts from 0, hence the minus
        // one.
        objPds1.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        objPds1.PageSize = AspNetPager1.PageSize;
        GridView1.DataSource = objPds1;
        GridView1.DataBind();
    }
    protected void chkAll_CheckedChanged(object sender, EventArgs e)
    {
        foreach (GridViewRow row in GridView1.Rows)
        {
            CheckBox chk = (CheckBox)row.FindControl("chkDo");
            if (chk != null)
            {
                if (chkAll.Checked)
                {
                    chk.Checked = true;
                }
                else
                {
                    chk.Checked = false;
                }
            }
            else
            {

                Response.Write("<script language=javascript>alert('没有值');</script>");

            }
        }
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        Bind();
    }
    /// <summary>
    /// Deletes each checked row on the current page by its data key, one statement per row, then
    /// rebinds so the grid and pager show the removal. If nothing is checked, an alert asks the
    /// user to pick a row. Any exception shows a generic error alert and skips the rebind.
    /// </summary>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        try
        {
            sysDelete s = new sysDelete();
            bool del = false;
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                CheckBox chk1 = (CheckBox)this.GridView1.Rows[i].FindControl("chkDo");
                if (chk1.Checked == true)
                {
                    del = true;
                    // DataKeys[i] matches GridView1.Rows[i], so the grid must declare LoginID as a
                    // data key. Convert.ToInt64 throws on a non-numeric key, and that lands in the
                    // catch.
                    string ID = Convert.ToInt64(GridView1.DataKeys[i]["LoginID"]).ToString();
                    string delete = "delete from LoginInfo where LoginID=" + ID;
                    s.LoginInfoDel(delete);
                }
            }
            if (!del)
            {
                Response.Write("<script language=javascript>alert('请先选择一条要操作的信息!');</script>");
            }
            Bind();
        }
        catch
        {
            Response.Write("<script language=javascript>alert('错误！');</script>");
        }
    }
    #region Excel
    protected void btnExcel_Click(object sender, EventArgs e)
    {
        toExcelClk();
    }
    /// <summary>
    /// Left empty so that ToExcel can render GridView1 into a string writer without the page
    /// requiring the grid to sit inside a server form.
    /// </summary>
    public override void VerifyRenderingInServerForm(System.Web.UI.Control control)
    {
    }
    public static void ToExcel(System.Web.UI.Control ctl, string FileName)
    {
        HttpContext.Current.Response.Charset = "gb2312";
        HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");
        //The following two lines determine excel.The first line allows you to select save or open when the clicked
        HttpContext.Current.Response.ContentType = "application/ms-excel";//设置输出文件类型为excel文件。 
        HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName + ".xls");
        ctl.Page.EnableViewState = false;
        System.IO.StringWriter tw = new System.IO.StringWriter();
        HtmlTextWriter hw = new HtmlTextWriter(tw);
        ctl.RenderControl(hw);
        //The response content into the client
        HttpContext.Current.Response.Write(tw.ToString());
        HttpContext.Current.Response.End();
    }
    /// <summary>
    /// Turns paging off before binding, so PagedDataSource passes every row into the exported grid.
    /// </summary>
    private void toExcelClk()
    {
        GridView1.AllowPaging = false;
        Bind();

        ToExcel(GridView1, "myAttendenceInfo");

        GridView1.AllowPaging = true;
        Bind();
    }
    #endregion
}
