/*
 * Lists reports from the signed-in manager's staff, filtered by the type chosen in lstType, in a
 * paged grid. Page_Load checks login and the manager role, and on first load binds through
 * lstType_SelectedIndexChanged; paging calls the same handler after setting the new index. The
 * handler builds a quoted username list and passes it with the type text to selectReportByBranch.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class manager_reportRead : System.Web.UI.Page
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
            lstType_SelectedIndexChanged(null, null);
        }

    }
    protected void lstType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Convert.ToString turns a missing session value into an empty string instead of throwing.
        string username = Convert.ToString(Session["username"]);
        // The filter uses the item's displayed text, not its value, so the query receives the
        // label as shown.
        string dwType = lstType.SelectedItem.Text;

        Sqlselete selectname = new Sqlselete();
        DataSet ds = selectname.selectAllEmpInfoByRole(username);

        // With no staff the grid is not rebound, so any rows already shown stay on the page.
        if (ds.Tables[0].Rows.Count != 0)
        {
            string allDeptEmp = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                allDeptEmp = allDeptEmp + "'" + ds.Tables[0].Rows[i]["UserName"].ToString().Replace("'", "''") + "',";
            }
            allDeptEmp = allDeptEmp.Remove(allDeptEmp.Length - 1);

            DataSet ds1 = selectname.selectReportByBranch(allDeptEmp, dwType);


            grdReport.DataSource = ds1.Tables[0];
            grdReport.DataBind();
        }
    }
    protected void btnShow_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString();
        // Sends the report id from CommandArgument to wrdetail.aspx under the CalendarManage
        // folder one level up.
        Response.Redirect("..\\CalendarManage\\wrdetail.aspx?id=" + id);
    }
    protected void grdReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdReport.PageIndex = e.NewPageIndex;
        lstType_SelectedIndexChanged(null, null);
    }
}
