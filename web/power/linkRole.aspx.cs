/*
 * Shows every role with a checkbox, ticks those already bound to the employee named by the unid
 * query value, and saves the ticked set back. The login and power-role checks run first. Bind
 * fills the grid only on the first load, RowDataBound ticks boxes as each row is built, and
 * btnSave_Click reads the boxes after the user posts back. The bound roles are stored as one
 * semicolon-joined string of role names.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class power_linkRole : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Ends the request, so the role check and Bind are never reached without a session.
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
        // Binding only on the first load keeps the posted checkbox states, which btnSave_Click
        // reads; rebinding would reset them from the database first.
        if (!IsPostBack)
        {
            Bind();
        }  
    }


    //加载相应人员已经绑定的角色
    protected void Bind()
    {
        string username = Request.QueryString["unid"].ToString();
        //根据username获取相应人员的姓名
        Sqlselete sels = new Sqlselete();
        // Single quotes are doubled for the SQL literal. Rows[0] requires that the user exists,
        // otherwise an index error is thrown.
        DataSet dsname = sels.SelectEmp("username='" + username.Replace("'", "''") + "'");
        //显示姓名说明
        Label1.Text = Server.HtmlEncode(dsname.Tables[0].Rows[0]["Branch"].ToString()) + "&nbsp" + Server.HtmlEncode(dsname.Tables[0].Rows[0]["name"].ToString()) + "&nbsp绑定的角色";
        //查询系统所有角色的信息
        DataSet ds = sels.selectRolePower();

        GridView1.DataSource = ds.Tables[0];
        GridView1.DataBind();    
    }
    protected void btnShow_Command(object sender, CommandEventArgs e)
    {
        Response.Redirect("role.aspx");
    }
    //加载相应人员已经绑定的角色
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        string username = Request.QueryString["unid"].ToString();
        //根据username获取相应人员绑定的角色
        Sqlselete sels = new Sqlselete();
        string RoleBoundString = sels.selectRoleBoundByUserName(username);
        // Runs once per grid row, header included, and re-reads the stored string each time. With
        // "Admin;Staff;" the split yields Admin, Staff and an empty piece, and a row is ticked
        // when its first cell equals one of them.
        foreach (string s in RoleBoundString.Split(';'))
            {
                if(s.ToString()==e.Row.Cells[0].Text)
                {
                    CheckBox chk = (CheckBox)e.Row.Cells[3].FindControl("chkIsHave");
                    chk.Checked = true;
                }
             }
       
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string username = Request.QueryString["unid"].ToString();

        //遍历所有的GridView,取得选中的角色名称
        string RoleBoundString = "";
        foreach (GridViewRow gvrow in GridView1.Rows)
        {
            CheckBox chk = (CheckBox)gvrow.Cells[3].FindControl("chkIsHave");
            if (chk.Checked == true)
            {
                // Builds the same format that RowDataBound parses: ticking Admin then Staff gives
                // "Admin;Staff;", and no ticks give an empty string.
                RoleBoundString = RoleBoundString + gvrow.Cells[0].Text + ";";
            }
        }
        //根据Username修改相应人员的角色
        SqlUpdate sqlup = new SqlUpdate();
        Boolean bl = sqlup.updateRoleBound(username,RoleBoundString);
        if(bl==true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('绑定成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }


    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("assign.aspx");

    }
}
