/*
 * Sets the jurisdiction scope of one role, shown as a branch tree under a root node. treeViewBind
 * builds the tree from the Branch table, and roleScopeBind marks the role's stored scope.
 * btnSave_Click writes back either "0" for own department only or the value of the selected node.
 * The role ID is carried on btnSave.ToolTip between requests.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Collections.Generic;

public partial class power_scopelist : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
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
        if (!IsPostBack)
        {
            // The tree has to be built before roleScopeBind, which searches its nodes for the
            // stored scope.
            treeViewBind();
            int roleID = Convert.ToInt32(Request.QueryString["roleID"]);
            string roleName = Request.QueryString["roleName"];
            lblRole.Text = Server.HtmlEncode(roleName);
            // The role ID is kept on the save button's tooltip so that btnSave_Click can read it
            // after a postback.
            btnSave.ToolTip = roleID.ToString();
            //绑定已选择的范围选项
            roleScopeBind(roleID);
        }    
    }
    /// <summary>
    /// 对已经绑定的角色定义的管辖范围的绑定
    /// </summary>
    /// <param name="roleID"></param>
    protected void roleScopeBind(int roleID)
    {
        Sqlselete sels = new Sqlselete();
        DataSet ds = sels.selectRolePowerByRoleID(roleID);
        // Rows[0] requires that the role exists. The stored scope is "0" for own department, "1"
        // to select the root node, or otherwise a branch codeid.
        string scopeID = ds.Tables[0].Rows[0]["scope"].ToString();
        if (scopeID == "0")
        {
            // Own-department scope disables the tree and ticks the checkbox, the same state that
            // chkMyDept_CheckedChanged produces.
            lstBranch.Enabled = false;
            chkMyDept.Checked = true;
        }
        else if (scopeID == "1")
        {
            lstBranch.Nodes[0].Selected = true;
        }
        else
        {
            //对绑定的分支机构进行选中
            for (int i = 0; i < lstBranch.Nodes[0].ChildNodes.Count; i++)
            {
               
                // Only the first two tree levels are searched, and a codeid equal to "0" or "1" is
                // taken as one of the special scopes above.
                if (lstBranch.Nodes[0].ChildNodes[i].Value == scopeID)
                {
                    lstBranch.Nodes[0].ChildNodes[i].Selected = true;
                }
                //处理子节点
                for (int  j= 0; j < lstBranch.Nodes[0].ChildNodes[i].ChildNodes.Count; j++)
                {
                    if (lstBranch.Nodes[0].ChildNodes[i].ChildNodes[j].Value == scopeID)
                    {
                        lstBranch.Nodes[0].ChildNodes[i].ChildNodes[j].Selected = true;
                    }
                }
            }

        }
        
    }
    //树形范围选择
    protected void treeViewBind()
    {
        // The connection string comes from the Connection app setting, and every Branch row is
        // loaded at once.
        SqlConnection cn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        cn.Open();
        string mysql = "select * from Branch";
        SqlDataAdapter sqladapter = new SqlDataAdapter(mysql,cn);
        DataSet ds = new DataSet();
        sqladapter.Fill(ds);
        //声明字典存放一级节点的顺序编号
        Dictionary<string,int> dict = new Dictionary<string,int>();
        // i counts first-level nodes in insertion order, so it equals each node's index under the
        // root.
        int i = 0;
        if (ds.Tables.Count != 0)
        {
            for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
            {
                // The first pass adds grade 0 rows under Nodes[0], which must already exist, and
                // maps each codeid to its position; for example, codeids A and B become 0 and 1. A
                // duplicate codeid makes Dictionary.Add throw.
                if (ds.Tables[0].Rows[j]["grade"].ToString() == "0")
                {
                    TreeNode tn = new TreeNode();                   
                    tn.Text = ds.Tables[0].Rows[j]["Branch"].ToString();
                    tn.Value = ds.Tables[0].Rows[j]["codeid"].ToString();
                    //存放至字典中，依次顺序编号
                    dict.Add(tn.Value,i);
                    
                    i++;
                    lstBranch.Nodes[0].ChildNodes.Add(tn);
                }                 
            }
            //子节点加入相应的父节点
            for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
            {
                // Grade 1 rows are placed in a second pass, so a child may come before its parent
                // in the table. A parentid with no grade 0 row throws KeyNotFoundException, and
                // rows of any other grade are ignored.
                if (ds.Tables[0].Rows[j]["grade"].ToString() == "1")
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = ds.Tables[0].Rows[j]["Branch"].ToString();
                    tn.Value = ds.Tables[0].Rows[j]["codeid"].ToString();
                    //解析父节点的codeid，并通过字典获取其存储号
                    string parentID = ds.Tables[0].Rows[j]["parentid"].ToString();
                    //获取所在root的父节点的存放位置
                    int index = dict[parentID];
                    // With parentid B mapped to 1, the child goes under the second first-level
                    // node.
                    lstBranch.Nodes[0].ChildNodes[index].ChildNodes.Add(tn);
                }
            }
        }
        cn.Close();
    }
    //仅为自己所在部门处理
    protected void chkMyDept_CheckedChanged(object sender, EventArgs e)
    {
        // Ticking the box disables the tree, because the own-department scope ignores any branch
        // selection.
        if (chkMyDept.Checked == true)
        {
            lstBranch.Enabled = false;
        }
        else
        {
            lstBranch.Enabled = true;
        }
    }

    //保存
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Reads back the role ID that was stored on the tooltip during the first load.
        int roleID = Convert.ToInt32(btnSave.ToolTip);
        SqlUpdate update = new SqlUpdate();
        if (chkMyDept.Checked == false)
        {
            //新角色的范围为空，树中没有选中的节点
            if (lstBranch.SelectedNode == null)
            {
                // When the box is not ticked, a tree node must be selected; the root node is
                // accepted too, and its value is saved.
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请选择管辖范围！')</script>");
                return;
            }
            string str = lstBranch.SelectedNode.Value;
            Boolean bl = update.updateRoleScope(roleID, str);
            if (bl == true)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('保存成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('保存失败，请重试或联系管理员！')</script>");
            }
        }
        else
        {
            // The own-department scope is saved as "0", the value roleScopeBind checks first.
            Boolean blDept = update.updateRoleScope(roleID, "0");
            if (blDept == true)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('保存成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('保存失败，请重试或联系管理员！')</script>");
            }
        }
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Returns to the role list without saving.
        Response.Redirect("role.aspx");
    }
}
