/*
 * Handles the login form. Empty input is rejected, and the credentials are checked through
 * Sqlselete.Login. Every attempt is recorded through SqlInsert. On success the page stores the
 * user name in Session["UserName"], records an online entry and redirects to Default.aspx. The
 * other pages read that session key to tell whether a visitor is logged in.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        string userName = txtUserName.Text.Trim();
        string password = txtPassword.Text;
        // Only the user name is trimmed, so a password made only of spaces passes this check.
        if (userName == "" || password == "")
        {
            Response.Write("<script>alert('用户名和密码不能为空！')</script>");
            return;
        }
        Sqlselete obj = new Sqlselete();
        SqlInsert ins = new SqlInsert();
        string ip = Request.UserHostAddress;
        if (!obj.Login(userName, password))
        {
            // A failed attempt is logged under the name as typed, because no employee row has been
            // read yet.
            ins.InsertLoginInfo(userName, DateTime.Now.ToString(), ip, "登录失败");
            lblMessage.Text = "用户名或密码错误！";
            return;
        }
        // The session holds the user name as the employee table stores it.
        DataSet ds = obj.SelectEmp(" username='" + userName.Replace("'", "''") + "'");
        // Login has already succeeded, so at least one matching employee row is expected; only the
        // first row is used.
        Session["UserName"] = ds.Tables[0].Rows[0]["username"].ToString();
        ins.InsertLoginInfo(Session["UserName"].ToString(), DateTime.Now.ToString(), ip, "登录成功");
        ins.InsertOnline(Session["UserName"].ToString(), DateTime.Now, ip, Request.UserHostName);
        Response.Redirect("Default.aspx");
    }
}
