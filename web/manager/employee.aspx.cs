/*
 * Shows the employees a manager may see in a paged grid and can export them as an Excel download.
 * Page_Load checks login and the manager role, then calls Bind on every request, postbacks
 * included. Bind gives a user named exactly admin all employees and anyone else the staff from
 * selectAllEmpInfoByRole. Export turns paging off, rebinds, writes the rendered grid as an .xls
 * attachment and ends the response.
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


public partial class manager_employee : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Ending the response stops the rest of the load and the event handlers from reading a missing session user.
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
            // A false result and an exception from the role lookup both lead to the reminder page.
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

        // Binding on every request keeps the grid filled from the database after each postback;
        // paging then binds again with the new index.
        Bind();
    }


    protected void Bind()
    {
        string username = Session["username"].ToString();

        Sqlselete selectEmpInfo = new Sqlselete();

        // The match is exact and case-sensitive, so only admin in lower case takes this branch.
        if (username == "admin")
        {
            DataSet ds = selectEmpInfo.selectAllEmpInfo();
            grdEmp.DataSource = ds.Tables[0];
            grdEmp.DataBind();
        }
        else
        {
            // A failure in the role-based lookup is swallowed and leaves the grid unbound, which
            // is empty on a first load.
            try
            {
                DataSet ds = selectEmpInfo.selectAllEmpInfoByRole(username);
                grdEmp.DataSource = ds.Tables[0];
                grdEmp.DataBind();
            }
            catch { }
        }
    }
    protected void grdEmp_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdEmp.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void btnExcel_Click(object sender, EventArgs e)
    {
        toExcelClk();
    }

    /// <summary>
    /// Left empty so the grid can be rendered on its own in ToExcel without the server-form check
    /// failing.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    public void ToExcel(Control ctl, string FileName)
    {
        HttpContext.Current.Response.Charset = "gb2312";
        Response.ContentEncoding = System.Text.Encoding.UTF8;
        Response.Write("<meta http-equiv=Content-Type content=text/html;charset=UTF-8>");

        HttpContext.Current.Response.ContentType = "application/ms-excel";
        HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName + ".xls");
        ctl.Page.EnableViewState = false;

        StringWriter tw = new StringWriter();
        HtmlTextWriter hw = new HtmlTextWriter(tw);
        ctl.RenderControl(hw);

        HttpContext.Current.Response.Write(tw.ToString());
        HttpContext.Current.Response.End();
    }


    private void toExcelClk()
    {
        // With paging off, one render holds all rows, and the download is named employee.xls.
        grdEmp.AllowPaging = false;
        Bind();
        ToExcel(grdEmp, "employee");
        grdEmp.AllowPaging = true;
        Bind();
    }
}
