using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class UserWork_NewPassword : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (CompareValidator1.IsValid)
        {
            if (TextBox1.Text.Trim() == "" || TextBox2.Text.Trim() == "")
            {
                Response.Write("<script>alert('请填写正确资料')</script>");
                return;
            }
            SqlConnection mycon = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            mycon.Open();
            string sql = "update employee set password=@newpassword where password=@oldpassword and username=@username";
            SqlCommand cmd = new SqlCommand(sql, mycon);
            cmd.Parameters.AddWithValue("@newpassword", TextBox2.Text);
            cmd.Parameters.AddWithValue("@oldpassword", TextBox1.Text);
            cmd.Parameters.AddWithValue("@username", Session["UserName"].ToString());
            if (cmd.ExecuteNonQuery() > 0)
            {
                Response.Write("<script>alert('修改成功！');</script>");
            }
            else
            {
                Response.Write("<script>alert('请填写正确资料')</script>");
            }
            mycon.Close();
        }
        else
        {
            Response.Write("<script>alert('请填写正确资料')</script>");
        }
    }
}
