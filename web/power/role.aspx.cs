/*
 * Lists all roles and lets a power-role holder add, rename or delete a role, or go on to edit its
 * feature flags in powlist.aspx or its scope in scopelist.aspx. The grid's link buttons carry the
 * role name in CommandName and the role ID in CommandArgument. Renaming takes two steps:
 * LinkButton3_Command switches btnAdd into rename mode and stores the ID on it, and the next
 * btnAdd_Click saves the new name and switches the button back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class power_role : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        else
        {
            //验证使用者在系统中是否有功能权限角色或拥有指派权限的角色
            string rolecheck = "power";
            string username = Session["username"].ToString();
            Sqlselete s = new Sqlselete();
            try
            {
                //验证用户角色
                Boolean k = s.selectRolePowerForUser(username, rolecheck);
                if (k == false)
                {
                    Response.Redirect("../Info/remind.aspx?action=1");
                }
            }
            catch
            {
                Response.Redirect("../Info/remind.aspx?action=1");  //跳转至警告页面
            }
            // Only the first load binds the grid; handlers that change roles call Bind themselves
            // afterwards.
            if (!IsPostBack)
            {
                Bind();
            }
        }  
    }
    protected void Bind()
    {
        Sqlselete sel = new Sqlselete();
        DataSet ds = sel.selectRolePower();
        GridView1.DataSource = ds.Tables[0];
        GridView1.DataBind();    
    }

    /// <summary>
    /// 增加或更改修改角色名称
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // Names made only of whitespace are rejected the same as empty ones, because the text is
        // trimmed first.
        if (txtPowerName.Text.Trim() == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请填写权限名称');</script>");
            return;
        }
        string powername=txtPowerName.Text.Trim();
        // The button caption selects the mode: the add caption inserts a new role, and the rename
        // caption set by LinkButton3_Command updates the role whose ID is in CommandArgument.
        if(btnAdd.Text=="增加")
        {
            SqlInsert ins = new SqlInsert();
            Boolean bl = ins.insertRole(powername);
            if(bl==true)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('增加成功！')</script>");
                Bind();
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('增加失败，请重试或联系管理员！')</script>");
            }
        }
        else if (btnAdd.Text == "修改")
        {
            // An empty CommandArgument means no role was picked for renaming, so the click does
            // nothing.
            if (btnAdd.CommandArgument != "")
            {
                
                //进行角色信息修改
                SqlUpdate sqlupdate = new SqlUpdate();
                int ID = Convert.ToInt32(btnAdd.CommandArgument);
                string rolename = txtPowerName.Text.Trim();
                Boolean bl = sqlupdate.updateRoleName(ID, rolename);
                if (bl == true)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('更新成功！')</script>");
                
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('更新失败，请重试或联系管理员！')</script>");
                }
                // The grid is refreshed and the button returned to add mode whether or not the
                // update succeeded. CommandArgument keeps the old ID, but it is read only in
                // rename mode.
                Bind();//刷新列表
                btnAdd.Text = "增加";
                btnAdd.ToolTip = "";
            }
        }
    }
    //角色功能权限修改
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        //获取角色名称，如果为超级管理员，则提示不能修改
        if(e.CommandName=="超级管理员")
        {
            // The super-administrator role is matched by its name in CommandName, and the delete
            // and rename handlers apply the same test.
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('无法更改超级管理员角色！')</script>");
            return;
        }
        else
        {
            // A non-numeric argument throws here, before the redirect happens.
            int roleID = Convert.ToInt32(e.CommandArgument);

            //定位到powlist.aspx页面
            Response.Redirect("powlist.aspx?roleID=" + roleID);
        }
    }
    //对角色名称进行修改
    protected void LinkButton3_Command(object sender, CommandEventArgs e)
    {
        if (e.CommandName == "超级管理员")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('无法更改超级管理员角色！')</script>");
            return;
        }
        btnAdd.Text = "修改";
        // The ID travels on the button so that the next btnAdd_Click knows which role to rename;
        // the tooltip shows the old name followed by the rename label.
        btnAdd.CommandArgument = e.CommandArgument.ToString();
        btnAdd.ToolTip = e.CommandName+"-角色名称修改";
    }

    //删除角色
    protected void LinkButton2_Command(object sender, CommandEventArgs e)
    {
        if (e.CommandName == "超级管理员")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('无法更改超级管理员角色！')</script>");
            return;
        }
        int ID = Convert.ToInt32(e.CommandArgument);
        //判断有没有关联的人员，如果没有则删除，如果有则提示
        Sqlselete sel = new Sqlselete();
        // A role is deleted only when selectRoleCount returns zero; any other count blocks the
        // delete.
        int count = sel.selectRoleCount(ID);
        if (count != 0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('还有关联此角色的人员，不能删除！')</script>");
            return;
        }
        else
        {
            SqlDelete sqld = new SqlDelete();
            Boolean bl = sqld.deleteRole(ID);
            if (bl == true)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('删除成功！')</script>");
                Bind();
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('删除失败，请重试或联系管理员！')</script>");
            }
        }       
    }
    protected void btnScope_Command(object sender, CommandEventArgs e)
    {
        string roleName = e.CommandName;
        string roleID = e.CommandArgument.ToString();
        // The name is URL-encoded because it may hold non-ASCII or reserved characters;
        // scopelist.aspx reads it decoded from the query string and HTML-encodes it for its label.
        Response.Redirect("scopelist.aspx?roleID=" + roleID+"&roleName="+Server.UrlEncode(roleName));
    }
   
}
