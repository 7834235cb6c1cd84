/*
 * Edits the on/off feature flags of one role, which is identified by the roleID query value. Bind
 * loads the role's row and ticks one checkbox for each flag column whose trimmed value is "1".
 * btnSave_Click turns every checkbox back into "1" or "0" and writes them all in one UpdatePower
 * call. Saving is refused for the super-administrator role.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class power_powlist : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Stops the request here, so nothing below runs for a visitor without a session.
            Response.End();
        }
        //验证使用者是否有权限管理的角色，同role.aspx
        try
        {
            if (!new Sqlselete().selectRolePowerForUser(Session["UserName"].ToString(), "power"))
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");  //跳转至警告页面
        }
        // A rebind on postback would reset the boxes from the database before btnSave_Click reads
        // them, so loading happens only on the first request.
        if (!IsPostBack)
        {
            Bind();
        }
    }

    /// <summary>
    /// A missing roleID converts to 0, and a non-numeric one throws a FormatException.
    /// </summary>
    protected void Bind()
    {
        //获取角色ID

        int roleID = Convert.ToInt32(Request.QueryString["roleID"]);
        //清除已经选中的选框
        chkNoticeDel.Checked = false;
        // Boxes start unchecked, so the checks below only have to switch on the flags that are
        // set.
        chkNoticeAdd.Checked = false;
        chkNewsDel.Checked = false;
        chkNewsAdd.Checked = false;

        chkDeptmanage.Checked = false;
        chkEmployee.Checked = false;
        chkQuery.Checked = false;
        chkAttendence.Checked = false;

        chkSuggest.Checked = false;
        chkCar.Checked = false;
        chkMeetingroom.Checked = false;
        chkManager.Checked = false;
        chkLogin.Checked = false;

        chkSalary.Checked = false;
        chkFile.Checked = false;
        chkPower.Checked = false;
        chkBBS.Checked = false;
        chkOnline.Checked = false;
        chkMoflow.Checked = false;

        //正式发文权限
        chkBroAgr.Checked = false;
        chkUseAgr.Checked = false;
        chkUnrecAgr.Checked = false;

        //正式收文权限
        chkBroTake.Checked = false;
        chkUnrecTake.Checked = false;
        chkUseTake.Checked = false;
        //获取角色所有权限信息
        Sqlselete sel = new Sqlselete();
        DataSet ds = sel.selectRolePowerByRoleID(roleID);
        // When no row matches the roleID, all boxes stay unchecked and the role label is left
        // unchanged.
        if (ds.Tables[0].Rows.Count == 0)
        {
            return;
        }
        // Only the first row is read, starting with the role name for the label.
        lblRoleName.Text = ds.Tables[0].Rows[0]["role"].ToString();
        // Each flag column is compared after Trim, so a padded " 1" or "1 " still counts; "0", an
        // empty value or anything else leaves the box off.
        if (ds.Tables[0].Rows[0]["noticeadd"].ToString().Trim() == "1")
        {
            chkNoticeAdd.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["noticedel"].ToString().Trim() == "1")
        {
            chkNoticeDel.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["newsadd"].ToString().Trim() == "1")
        {
            chkNewsAdd.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["newsdel"].ToString().Trim() == "1")
        {
            chkNewsDel.Checked = true;
        }
        // These column names must exist in the returned table, because the DataRow indexer throws
        // on an unknown name.
        if (ds.Tables[0].Rows[0]["deptManage"].ToString().Trim() == "1")
        {
            chkDeptmanage.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["employee"].ToString().Trim() == "1")
        {
            chkEmployee.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["query"].ToString().Trim() == "1")
        {
            chkQuery.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["attendence"].ToString().Trim() == "1")
        {
            chkAttendence.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["suggest"].ToString().Trim() == "1")
        {
            chkSuggest.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["car"].ToString().Trim() == "1")
        {
            chkCar.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["meetingroom"].ToString().Trim() == "1")
        {
            chkMeetingroom.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["manager"].ToString().Trim() == "1")
        {
            chkManager.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["login"].ToString().Trim() == "1")
        {
            chkLogin.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["salary"].ToString().Trim() == "1")
        {
            chkSalary.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["fileManage"].ToString().Trim() == "1")
        {
            chkFile.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["power"].ToString().Trim() == "1")
        {
            chkPower.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["BBS"].ToString().Trim() == "1")
        {
            chkBBS.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["online"].ToString().Trim() == "1")
        {
            chkOnline.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["moflow"].ToString().Trim() == "1")
        {
            chkMoflow.Checked = true;
        }
        //正式发文权限检查
        if (ds.Tables[0].Rows[0]["ofiBroAgr"].ToString().Trim() == "1")
        {
            // The Agr columns feed the three boxes under the sending heading, and the Take columns
            // feed the three under the receiving heading.
            chkBroAgr.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["ofiUseAgr"].ToString().Trim() == "1")
        {
            chkUseAgr.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["ofiUnrecAgr"].ToString().Trim() == "1")
        {
            chkUnrecAgr.Checked = true;
        }

        //正式收文权限检查
        if (ds.Tables[0].Rows[0]["ofiBroTake"].ToString().Trim() == "1")
        {
            chkBroTake.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["ofiUseTake"].ToString().Trim() == "1")
        {
            chkUseTake.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["ofiUnrecTake"].ToString().Trim() == "1")
        {
            chkUnrecTake.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["noteReply"].ToString().Trim() == "1")
        {
            chkNoteReply.Checked = true;
        }
        if (ds.Tables[0].Rows[0]["noteCheck"].ToString().Trim() == "1")
        {
            chkNoteCheck.Checked = true;
        }
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Returns to the role list without saving.
        Response.Redirect("role.aspx");
    }
    /// <summary>
    /// Rebuilds all 27 flags from the current checkboxes and sends them in one call, without
    /// comparing them to the stored row.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // roleID is read again from the query string, which stays the same across the postback;
        // the same conversion rules as in Bind apply.
        int roleID = Convert.ToInt32(Request.QueryString["roleID"]);
        //超级管理员角色不能修改，同role.aspx
        if (new Sqlselete().selectRolePowerByRoleID(roleID).Tables[0].Select("role='超级管理员'").Length != 0)
        {
            // The role's row is fetched again and filtered on the super-administrator name; any
            // match blocks the save before any flag is sent.
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('无法更改超级管理员角色！')</script>");
            return;
        }
        //获取所有更改后的信息，
        string noticeadd = "0";
        // Every flag defaults to "0", so an unchecked box is sent as off rather than left out.
        string noticedel = "0";
        string newsadd = "0";
        string newsdel = "0";

        string deptmanage = "0";
        string employee = "0";
        string query = "0";
        string attendence = "0";

        string suggest = "0";
        string car = "0";
        string meetingroom = "0";
        string manager = "0";
        string login = "0";

        string salary = "0";
        string fileManage = "0";
        string power = "0";
        string BBS = "0";
        string online = "0";
        string moflow = "0";

        string ofiBroAgr = "0";
        string ofiBroTake = "0";

        string ofiUseAgr = "0";
        string ofiUseTake = "0";

        string ofiUnrecAgr = "0";
        string ofiUnrecTake = "0";


        string noteReply = "0";
        string noteCheck = "0";
        // Each ticked box turns its flag into "1". For example, ticking only Car and BBS sends "1"
        // for car and BBS and "0" for the other twenty-five flags.
        if (chkNoticeAdd.Checked)
        {
            noticeadd = "1";
        }
        if (chkNoticeDel.Checked)
        {
            noticedel = "1";
        }
        if (chkNewsAdd.Checked)
        {
            newsadd = "1";
        }
        if (chkNewsDel.Checked)
        {
            newsdel = "1";
        }
        if (chkDeptmanage.Checked)
        {
            deptmanage = "1";
        }
        if (chkEmployee.Checked)
        {
            employee = "1";
        }
        if (chkQuery.Checked)
        {
            query = "1";
        }
        if (chkAttendence.Checked)
        {
            attendence = "1";
        }
        if (chkSuggest.Checked)
        {
            suggest = "1";
        }
        if (chkCar.Checked)
        {
            car = "1";
        }
        if (chkMeetingroom.Checked)
        {
            meetingroom = "1";
        }
        if (chkManager.Checked)
        {
            manager = "1";
        }
        if (chkLogin.Checked)
        {
            login = "1";
        }
        if (chkSalary.Checked)
        {
            salary = "1";
        }
        if (chkFile.Checked)
        {
            fileManage = "1";
        }
        if (chkPower.Checked)
        {
            power = "1";
        }
        if (chkBBS.Checked)
        {
            BBS = "1";
        }
        if (chkOnline.Checked)
        {
            online = "1";
        }
        if (chkMoflow.Checked)
        {
            moflow = "1";
        }
        // The official-document flags are read here in the order UpdatePower takes them (BroAgr,
        // BroTake, UseAgr, ...), which differs from the grouping used in Bind.
        if (chkBroAgr.Checked)
        {
            ofiBroAgr = "1";
        }
        if (chkBroTake.Checked)
        {
            ofiBroTake = "1";
        }
        if (chkUseAgr.Checked)
        {
            ofiUseAgr = "1";
        }
        if (chkUseTake.Checked)
        {
            ofiUseTake = "1";
        }
        if (chkUnrecAgr.Checked)
        {
            ofiUnrecAgr = "1";
        }
        if (chkUnrecTake.Checked)
        {
            ofiUnrecTake = "1";
        }
        if (chkNoteReply.Checked)
        {
            noteReply = "1";
        }
        if (chkNoteCheck.Checked)
        {
            noteCheck = "1";
        }
        //修改角色权限信息
        SqlUpdate sqlupd = new SqlUpdate();
        // The arguments after roleID are positional strings, so a flag must be added or moved in
        // the same place here and in UpdatePower. The compiler cannot catch a swap, because every
        // argument is a string.
        Boolean blUp = sqlupd.UpdatePower(roleID,noticeadd, noticedel, newsadd, newsdel, deptmanage, employee, query, attendence, suggest, car, meetingroom, manager, login, salary, fileManage, power, BBS, online, moflow, ofiBroAgr, ofiBroTake, ofiUseAgr, ofiUseTake, ofiUnrecAgr, ofiUnrecTake,noteReply,noteCheck);
        if (blUp == true)
        {
            // Both outcomes only show an alert; the checkboxes keep what the user posted and are
            // not reloaded.
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('更新成功！')</script>");
            return;
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('更新失败！请重试或联系管理员')</script>");
        }
        
    }
}
