/*
 * Lets a signed-in user create a named group: Page_Load turns away requests with no UserName in
 * session, and saving inserts one grouping row pairing the trimmed name with that user, then sends
 * the browser to MyGrouping.aspx.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class UserWork_GroupPub : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Response.End stops the request after the redirect script, so no handler runs without
            // a session user.
            Response.End();
        }
    }
    protected void bnSave_ServerClick(object sender, EventArgs e)
    {
        if (txName.Value.Trim() == "")
        {
            Response.Write("<script>alert('请输入分组名称')</script>");
        }
        else
        {
            SqlConnection Myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            Myconn.Open();
            string username = Session["UserName"].ToString();
            // Lists no columns, so it relies on grouping's column order being name, then user
            // name.
            String cmdText = "insert grouping values(@name,@username)";
            try
            {
                SqlCommand cmd = new SqlCommand(cmdText, Myconn);
                cmd.Parameters.AddWithValue("@name", txName.Value.Trim());
                cmd.Parameters.AddWithValue("@username", username);
                cmd.ExecuteNonQuery();
                Response.Write("<script>alert('添加成功！！');window.location.href='MyGrouping.aspx';</script>");
            }
            catch
            {
                // Any insert failure gets a generic alert; Close still runs afterwards.
                ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
            }
            Myconn.Close();
        }
    }
}
