/*
 * Assigns a check-time schedule to employees. lstChecktime lists every schedule with its start and
 * end times, and lstPeople lists employees with status 1. BindRelation preselects the employees
 * already tied to the chosen schedule, so BindTime and BindPeople must run before it. Choosing
 * another schedule rebuilds the people list and its selection, and btnRevise_Click calls
 * updateAttendence once per selected employee. btnNoSet_Click replaces the list with the employees
 * returned by selectUserWhoNotSetAttendence.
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

public partial class manager_checkset : System.Web.UI.Page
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
            BindTime();
            BindPeople();
            BindRelation();
        }
    }

    protected void BindTime()
    {
        Sqlselete selectTime = new Sqlselete();
        DataSet ds = selectTime.selectAllCheckTime();
        if (ds.Tables.Count != 0)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ListItem li = new ListItem();
                li.Value = ds.Tables[0].Rows[i]["chktimeid"].ToString();
                // Only the time-of-day part of shangtime and xiatime is shown, written by
                // TimeSpan.ToString, so a nine o'clock start appears as 09:00:00; the item value
                // is the chktimeid.
                li.Text = ds.Tables[0].Rows[i]["chktimename"].ToString() + "  上班时间:" + Convert.ToDateTime(ds.Tables[0].Rows[i]["shangtime"]).TimeOfDay.ToString() + "  下班时间:" + Convert.ToDateTime(ds.Tables[0].Rows[i]["xiatime"]).TimeOfDay.ToString();
                lstChecktime.Items.Add(li);
            }
        }
    }

    protected void BindPeople()
    {
        Sqlselete selectPeople = new Sqlselete();
        // The status=1 text is passed to SelectEmp as a filter; each item shows branch and name
        // and carries the username as its value.
        DataSet ds = selectPeople.SelectEmp("status=1");
        if (ds.Tables.Count != 0)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                //构建listbox中的选项
                ListItem t = new ListItem();
                t.Value = ds.Tables[0].Rows[i]["username"].ToString();
                t.Text = ds.Tables[0].Rows[i]["branch"].ToString() + "  " + ds.Tables[0].Rows[i]["name"].ToString();
                lstPeople.Items.Add(t);
            }
        }
    }

    protected void BindRelation()
    {
        // Every item is unselected first, so a schedule with no assigned users leaves nothing
        // selected.
        for (int i = 0; i < lstPeople.Items.Count; i++)
        {
            lstPeople.Items[i].Selected = false;
        }
        // With no schedule selected, SelectedValue is an empty string and is passed on as is.
        string chktimeid = lstChecktime.SelectedValue;

        Sqlselete selectUsername = new Sqlselete();
        DataSet ds = selectUsername.selectUsernameWithChktimeid(chktimeid);
        if (ds.Tables.Count != 0)
        {
            for (int i = 0; i < lstPeople.Items.Count; i++)
            {
                for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                {
                    // Usernames are compared after trimming; a username returned twice just
                    // selects the same item again.
                    if (lstPeople.Items[i].Value.Trim() == ds.Tables[0].Rows[j]["username"].ToString().Trim())
                    {
                        lstPeople.Items[i].Selected = true;
                    }
                }
            }
        }
    }
    protected void lstChecktime_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The list is cleared before BindPeople adds its items, or each change would append a
        // second copy of every employee; this also brings back the full list after btnNoSet_Click
        // narrowed it.
        lstPeople.Items.Clear();
        BindPeople();
        BindRelation();
    }
    protected void btnRevise_Click(object sender, EventArgs e)
    {
        // With no schedule selected, chktimeid is an empty string and is still sent to
        // updateAttendence.
        string chktimeid = lstChecktime.SelectedValue;

        List<string> usernames = new List<string>();

        for (int i = 0; i < lstPeople.Items.Count; i++)
        {
            if (lstPeople.Items[i].Selected == true)
            {
                // Selected usernames are gathered first, then updated one call per user; with none
                // selected, no update runs and no alert appears.
                usernames.Add(lstPeople.Items[i].Value);
            }
        }

        for (int i = 0; i < usernames.Count; i++)
        {
            string username = usernames[i];

            SqlUpdate updatePeopleTime = new SqlUpdate();
            bool ch = updatePeopleTime.updateAttendence(username, chktimeid);
            if (ch == true)
            {
                // Every call registers under the same type and empty key, and ClientScript keeps
                // only the first script for a key, so the alert shows the outcome of the first
                // update.
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('更新成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('更新失败，请重试或联系管理员。')</script>");
            }
        }
    }

    protected void btnNoSet_Click(object sender, EventArgs e)
    {
        // The list is replaced, not merged, and the current selection is lost; choosing a schedule
        // again restores the full list.
        lstPeople.Items.Clear();

        Sqlselete selectUserWhoNotSetAtt = new Sqlselete();
        DataSet ds = selectUserWhoNotSetAtt.selectUserWhoNotSetAttendence();
        if (ds.Tables.Count != 0)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                //构建listbox中的选项
                ListItem t = new ListItem();
                t.Value = ds.Tables[0].Rows[i]["username"].ToString();
                t.Text = ds.Tables[0].Rows[i]["branch"].ToString() + "  " + ds.Tables[0].Rows[i]["name"].ToString();
                lstPeople.Items.Add(t);
            }
        }
    }
}
