/*
 * Trims the navigation tree to what the session user may open. Each menu area is checked with
 * selectRolePowerForUser and removed when the permission is missing, and some entries are kept
 * only for the admin user. Nodes are addressed by position, so removals run from the highest index
 * down within each list; removing a lower index first would shift later entries onto the wrong
 * positions. Counters record how many entries were dropped, so a parent whose entries are all gone
 * is removed as well.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class sysManage_sysMenu : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user the script redirects the top frame, and Page_Load returns before
        // any permission lookups.
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            return;
        }

        powerBind();

    }
    protected void powerBind()
    {
        string sUserName = Session["UserName"].ToString().Trim();
        Sqlselete s = new Sqlselete();
        int num = 0;
        int num1 = 0;
        bool have;

        //领取办公用品管理
        have = s.selectRolePowerForUser(sUserName, "ofiUseTake");
        if (!have)
        {
            this.TreeView1.Nodes[7].ChildNodes.RemoveAt(3);
            this.TreeView1.Nodes[7].ChildNodes.RemoveAt(2);
            // num counts the office-supply groups removed under node 7. When both are missing, num
            // reaches 2 and node 7 itself is removed below.
            num++;
        }
        if (num == 3)
        {
            this.TreeView1.Nodes.RemoveAt(7);
        }
        have = s.selectRolePowerForUser(sUserName, "ofiBroTake");
        if (!have)
        {
            this.TreeView1.Nodes[7].ChildNodes.RemoveAt(1);
            this.TreeView1.Nodes[7].ChildNodes.RemoveAt(0);
            num++;
        }
        if (num == 2)
        {
            this.TreeView1.Nodes.RemoveAt(7);
        }

        //会议室管理
        have = s.selectRolePowerForUser(sUserName, "meetingroom");
        if (!have)
        {
            // Top-level nodes 7 down to 3 each depend on one permission. Removing 7 first keeps 6,
            // 5, 4 and 3 at their positions.
            this.TreeView1.Nodes.RemoveAt(6);
        }

        //车辆管理
        have = s.selectRolePowerForUser(sUserName, "car");
        if (!have)
        {
            this.TreeView1.Nodes.RemoveAt(5);
        }
        //论坛管理
        have = s.selectRolePowerForUser(sUserName, "BBS");
        if (!have)
        {
            this.TreeView1.Nodes.RemoveAt(4);
        }
        //文档管理
        have = s.selectRolePowerForUser(sUserName, "fileManage");
        if (!have)
        {
            this.TreeView1.Nodes.RemoveAt(3);
        }
        //网络办公
        have = s.selectRolePowerForUser(sUserName, "suggest");
        if (!have)
        {
            // Node 2 has fourteen removable entries, each counted in num1: children 7, 6, 5, 3 and
            // 2, the two sub-entries under each of children 4, 1 and 0, and those three children
            // themselves. A user lacking every one of them reaches num1 = 14, and node 2 goes too.
            this.TreeView1.Nodes[2].ChildNodes.RemoveAt(7);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "moflow");
        if (!have)
        {
            this.TreeView1.Nodes[2].ChildNodes.RemoveAt(6);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "attendence");
        if (!have)
        {
            this.TreeView1.Nodes[2].ChildNodes.RemoveAt(5);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "query");
        if (!have)
        {
            this.TreeView1.Nodes[2].ChildNodes[4].ChildNodes.RemoveAt(1);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "salary");
        if (!have)
        {
            this.TreeView1.Nodes[2].ChildNodes[4].ChildNodes.RemoveAt(0);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName,"query");
        // Child 4 is removed only when both of its sub-entries were denied. Its sub-entries are
        // removed earlier, while it still sits at index 4.
        if (!have && !s.selectRolePowerForUser(sUserName, "salary"))
        {
            this.TreeView1.Nodes[2].ChildNodes.RemoveAt(4);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "employee");
        if (!have)
        {
            this.TreeView1.Nodes[2].ChildNodes.RemoveAt(3);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "deptManage");
        if (!have)
        {
            this.TreeView1.Nodes[2].ChildNodes.RemoveAt(2);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "newsdel");
        if (!have)
        {
            this.TreeView1.Nodes[2].ChildNodes[1].ChildNodes.RemoveAt(1);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "newsadd");
        if (!have)
        {
            this.TreeView1.Nodes[2].ChildNodes[1].ChildNodes.RemoveAt(0);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "newsdel");
        if (!have && !s.selectRolePowerForUser(sUserName, "newsadd"))
        {
            this.TreeView1.Nodes[2].ChildNodes.RemoveAt(1);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "noticedel");
        if (!have)
        {
            this.TreeView1.Nodes[2].ChildNodes[0].ChildNodes.RemoveAt(1);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "noticeadd");
        if (!have)
        {
            this.TreeView1.Nodes[2].ChildNodes[0].ChildNodes.RemoveAt(0);
            num1++;
        }
        have = s.selectRolePowerForUser(sUserName, "noticedel");
        if (!have && !s.selectRolePowerForUser(sUserName, "noticeadd"))
        {
            this.TreeView1.Nodes[2].ChildNodes.RemoveAt(0);
            num1++;
        }
        if (num1 == 14)
        {
            this.TreeView1.Nodes.RemoveAt(2);
        }
        //权限管理
        have = s.selectRolePowerForUser(sUserName, "power");
        if (!have)
        {
            this.TreeView1.Nodes.RemoveAt(1);
        }
        //系统管理       
        if (sUserName.ToLower() != "admin")
        {
            // Positions 4 and 1 under node 0 stay only for admin, compared case-insensitively,
            // while 3 and 2 depend on the online and login permissions. Working from 4 down to 1
            // keeps each index valid.
            this.TreeView1.Nodes[0].ChildNodes.RemoveAt(4);
        }
        have = s.selectRolePowerForUser(sUserName, "online");
        if (!have)
        {
            this.TreeView1.Nodes[0].ChildNodes.RemoveAt(3);
        }
        have = s.selectRolePowerForUser(sUserName, "login");
        if (!have)
        {
            this.TreeView1.Nodes[0].ChildNodes.RemoveAt(2);
        }
        if (sUserName.ToLower() != "admin")
        {
            this.TreeView1.Nodes[0].ChildNodes.RemoveAt(1);
        }
    }
}
