/*
 * Lets the logged-in user change their password. Button1_Click requires CompareValidator1 to pass
 * and both boxes to be non-blank. It then calls SqlUpdate.updatePassword with the session user,
 * TextBox1 and TextBox2, and shows an alert based on the boolean result.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class UserWork_NewPassword : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (CompareValidator1.IsValid)
        {
            // Trim is applied only for this blank check; the untrimmed text is what gets passed
            // on.
            if (TextBox1.Text.Trim() == "" || TextBox2.Text.Trim() == "")
            {
                Response.Write("<script>alert('请填写正确资料')</script>");
                return;
            }
            SqlUpdate update = new SqlUpdate();
            if (update.updatePassword(Session["UserName"].ToString(), TextBox1.Text, TextBox2.Text))
            {
                Response.Write("<script>alert('修改成功！');</script>");
            }
            else
            {
                Response.Write("<script>alert('请填写正确资料')</script>");
            }
        }
        else
        {
            Response.Write("<script>alert('请填写正确资料')</script>");
        }
    }
}
