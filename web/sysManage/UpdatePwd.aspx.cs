/*
 * Lets a logged-in user change their own password. The save button requires the page validator to
 * pass and both the old and new fields to be non-blank. It then hands the session user name and
 * both passwords to updatePassword, whose boolean result picks the success or failure alert. The
 * clear button empties all three boxes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class sysManage_UpdatePwd : System.Web.UI.Page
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
            // Whitespace-only input counts as blank here, but the untrimmed text is what gets
            // passed to updatePassword.
            if (txtOldPwd.Text.Trim() == "" || txtNewPwd.Text.Trim() == "")
            {
                Response.Write("<script>alert('请填写正确资料')</script>");
                return;
            }
            SqlUpdate update = new SqlUpdate();
            if (update.updatePassword(Session["UserName"].ToString(), txtOldPwd.Text, txtNewPwd.Text))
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
    protected void Button2_Click(object sender, EventArgs e)
    {
        txtOldPwd.Text = "";
        txtNewPwd.Text = "";
        txtAffirm.Text = "";
    }
}
