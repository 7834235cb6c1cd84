/*
 * Records a leave entry for the logged-in user in the Check table. Page_Load ends the response
 * with a redirect script when there is no session user. bnSave_ServerClick requires both time
 * fields and then inserts one row. The leave type is written into the type column and into both
 * state columns. Any exception during the insert shows a generic error alert instead.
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

public partial class UserWork_LeaveRegister : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Response.End stops processing, so the save handler never runs for a visitor without
            // a session.
            Response.End();
        }
    }
    protected void bnSave_ServerClick(object sender, EventArgs e)
    {
        if (txtStarttime.Value.Trim() == "" || txtEndtime.Value.Trim() == "")
        {
            Response.Write("<script>alert('请选择时间！')</script>");
            return;
        }
        try
        {
            SqlConnection mycon = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            mycon.Open();
            // The key is "username" while the login page writes "UserName". ASP.NET session keys
            // ignore case, so both read the same value.
            string username = Session["username"].ToString();
            string type = "请假";
            // checkdate is stored as text: the server culture's long date, a space, then the enum
            // name of the weekday, for example "Monday".
            string time = DateTime.Now.ToLongDateString() + " " + DateTime.Now.DayOfWeek.ToString();
            string Starttime = txtStarttime.Value.Trim();
            string Endtime = txtEndtime.Value.Trim();
            string other = TextBox5.Text.ToString().Trim();
            // @type appears three times, so type, ondutystate and offdutystate all receive the
            // same value.
            string sql = "insert into  [Check] (ondutytime,offdutytime,type,checkdate,username,ondutystate,offdutystate,otherwhys) values(@Starttime,@Endtime,"
                          + "@type,@time,@username,"
                          + "@type,@type,@other)";
            SqlCommand cmd = new SqlCommand(sql, mycon);
            cmd.Parameters.AddWithValue("@Starttime", Starttime);
            cmd.Parameters.AddWithValue("@Endtime", Endtime);
            cmd.Parameters.AddWithValue("@type", type);
            cmd.Parameters.AddWithValue("@time", time);
            cmd.Parameters.AddWithValue("@username", username);
            cmd.Parameters.AddWithValue("@other", other);
            cmd.ExecuteNonQuery();
            Response.Write("<script>alert('登记成功！！');window.location.href='Check.aspx';</script>");
            mycon.Close();
        }
        catch (Exception)
        {
            Response.Write("<script>alert('请填写正确资料！！')</script>");
        }
    }
}
