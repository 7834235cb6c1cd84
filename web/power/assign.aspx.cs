/*
 * Lists active employees other than admin so that roles can be assigned to them, after making sure
 * a user is logged in and holds the power role. Choosing an employee passes its key to
 * linkRole.aspx, where the roles are bound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class power_assign : System.Web.UI.Page
{
    /// <summary>
    /// 权限指派页面
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            // The script sends the whole frame to the login page, and Response.End stops the
            // request, so nothing below runs without a session.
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
                if(k==false)
                {
                    Response.Redirect("../Info/remind.aspx?action=1");
                }
            }
            catch
            {
                Response.Redirect("../Info/remind.aspx?action=1");  //跳转至警告页面
            }

            // Runs on every load, postbacks included, so the grid is always rebound from the
            // database.
            Bind();
        }
    }
    public void Bind()
    {
        string where = "status=1 and username!='admin'";//状态为正常,且不为管理员
        Sqlselete sel = new Sqlselete();
        DataSet ds = sel.SelectEmp(where);

        GridView1.DataSource = ds.Tables[0];
        GridView1.DataBind();
    }
    protected void lkbtnRole_Command(object sender, CommandEventArgs e)
    {
        //返回来自Unid列
        string unid = e.CommandArgument.ToString();
        // linkRole.aspx reads this value as the username to look up.
        Response.Redirect("linkRole.aspx?unid=" + unid);
        
    }
}
