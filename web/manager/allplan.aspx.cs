/*
 * Shows the plans of one staff member chosen from a drop-down, for a user who holds the manager
 * role. Page_Load runs the login and role checks. On first load, BindList fills DropDownList1 and
 * then BindPlan loads the grid for its selected value, so the list must be filled before the plans
 * are bound. A user named admin in any letter case sees every employee; any other manager sees
 * only the staff returned by selectAllEmpInfoByRole.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class manager_allplan : System.Web.UI.Page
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
        if (!this.IsPostBack)
        {
            BindList();
            BindPlan();
        }
    }
    protected void BindList()
    {
        string username = Session["username"].ToString();
        Sqlselete selectUsername = new Sqlselete();

        // ToLower makes this admin check ignore case, so Admin and ADMIN also get the full
        // employee list.
        if (username.ToLower() != "admin")
        {
            //获取自己员工的username
            DataSet ds2 = selectUsername.selectAllEmpInfoByRole(username);
            if (ds2.Tables.Count != 0)
            {
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    // Each item shows the name and carries the username, which BindPlan reads back
                    // through SelectedValue.
                    li.Text = ds2.Tables[0].Rows[i]["name"].ToString();
                    li.Value = ds2.Tables[0].Rows[i]["username"].ToString();
                    DropDownList1.Items.Add(li);
                }
            }
        }
        else
        {
            DataSet ds = selectUsername.selectAllEmpInfo();
            if (ds.Tables.Count != 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    li.Text = ds.Tables[0].Rows[i]["name"].ToString();
                    li.Value = ds.Tables[0].Rows[i]["username"].ToString();
                    DropDownList1.Items.Add(li);
                }
            }
        }
    }
    protected void BindPlan()
    {
        Sqlselete selectplan = new Sqlselete();
        // With an empty drop-down, SelectedValue is an empty string, and that is what the plan
        // query receives.
        string username = DropDownList1.SelectedValue;
        DataSet ds = selectplan.selectPeoplePlanWithUsername(username);
        if (ds.Tables.Count != 0)
        {
            GridView1.DataSource = ds.Tables[0];
            GridView1.DataBind();
        }
    }
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        // The plan id is read from CommandName, not CommandArgument, so the grid markup must put
        // it there.
        string planid = e.CommandName.Trim();
        Response.Redirect("PlanInFo.aspx?planID=" + planid);
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Rebinding here depends on the drop-down posting back; BindList runs only on first load,
        // so the items are not added twice.
        BindPlan();
    }
}
