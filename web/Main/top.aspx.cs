/*
 * Drives the top frame. On first load it checks the session and shows the system title and the
 * user's display name. A timer keeps an online-users table current: each Timer1_Tick first purges
 * entries idle for more than two minutes, then stamps the current user with the present time. A
 * user therefore stays listed only while the page keeps ticking.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
public partial class top : System.Web.UI.Page
{
    public string  sysTitle = "未设置";
    public string name = "";

     protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["UserName"] == null)
            {
                Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
                // Response.End halts the request, so the lookups below never run without a session
                // user.
                Response.End();
            }
            shwoSysTitle();
            getName();
        }

    }

     protected void getName()
     {
         /////////////  绑定用户姓名   /////////////////

         Sqlselete Obj = new Sqlselete();

         String username = Convert.ToString(Session["UserName"]);//从session中获取登录名
         // The filter is built as text, with single quotes doubled so that a name containing an
         // apostrophe stays one SQL string literal; the first matching row supplies the name.
         DataSet Ds = Obj.SelectEmp(" username ='" + username.Replace("'", "''") + "'");
         name = Ds.Tables[0].Rows[0]["name"].ToString();
     }

    protected void Timer1_Tick(object sender, EventArgs e)
    {
        if (Session["UserName"] != null)
        {
            String username = Convert.ToString(Session["UserName"]);
            DateTime updatetime = DateTime.Now;
            SqlUpdate obj = new SqlUpdate();

            deleteOffline(); //删除不在线的人

            obj.updateOnlinePeo(username, updatetime);
        }
        
    }

    /// <summary>
    /// 删除不在线的人
    /// </summary>
    protected void deleteOffline()
    {
        Sqlselete Obj = new Sqlselete();
          DataSet Ds = Obj.selectAllOnlinePeo();
         DateTime now = DateTime.Now;
          if (Ds.Tables.Count != 0)
          {
            for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
            {
                DateTime updatetime = Convert.ToDateTime(Ds.Tables[0].Rows[i]["updatetime"]);
                String username = Ds.Tables[0].Rows[i]["username"].ToString();

                // An entry updated at 10:00 expires once now passes 10:02, so a tick at 10:03
                // deletes it.
                if (updatetime.AddMinutes(2) < now)
                {
                    SqlDelete Obj2 = new SqlDelete();
                    Obj2.deleteOnlinePeo(username, updatetime.AddMinutes(2));
                }
            }
        }

    }


     /// <summary>
     /// 显示系统标题
     /// </summary>
     protected void shwoSysTitle()
     {
         Sqlselete obj = new Sqlselete();
        sysTitle = obj.SelectSysTitle();

     }

    protected void SignOutWithConfirm()
    {
        System.Web.Security.FormsAuthentication.SignOut();
        // Confirming the prompt sends the top frame to logout.aspx with Action=2, which clears the
        // session and redirects to the login page.
        Response.Write("<>\t\t    myconfirm = confirm('确实要重新登陆吗？');\r\n\t\t    if (myconfirm==true)\r\n\t\t    {\r\n\t\t\t    top.location.href='logout.aspx?Action=2';\r\n\t\t    }<>");
    } 

      
}
