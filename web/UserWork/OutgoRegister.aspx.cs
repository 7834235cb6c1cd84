/*
 * Records an outing for the signed-in user as one row in the Check table: the start and end times
 * come from hour and minute pickers on today's date, and the same type text is written to the type
 * column and both state columns. After saving, the browser goes to Check.aspx.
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


public partial class UserWork_OutgoRegister : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
    }
    protected void bnSave_ServerClick(object sender, EventArgs e)
    {
        // For hour 9 and minute 30 this is today's short date, a space, then 9:30, formatted with
        // the server culture.
        string strOndutytime = System.DateTime.Now.ToShortDateString() + " " + dlFHour.Value.ToString() + ":" +
            dlFMinute.Value.ToString();
        string strOfftime = System.DateTime.Now.ToShortDateString() + " " + dlTHour.Value.ToString() + ":" +
            dlTMinute.Value.ToString();
        string strTheWhys = txContent.Value.Trim();
        // The check date is the long date text followed by the English weekday name that DayOfWeek
        // gives.
        string strCdate = System.DateTime.Now.ToLongDateString() + " " + System.DateTime.Now.DayOfWeek;
        string strType = "外出";
        // Session keys are not case-sensitive, so this reads the same entry Page_Load checks.
        string strUsername = Session["username"].ToString();
        SqlConnection myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myconn.Open();
        // Check is bracketed because CHECK is a reserved word in T-SQL.
        string sql = "insert into  [Check] (ondutytime,offdutytime,type,checkdate,username,ondutystate,offdutystate,otherwhys) values (@ondutytime,@offdutytime,@type,@checkdate,@username,@ondutystate,@offdutystate,@otherwhys)";
        SqlCommand mycom = new SqlCommand(sql, myconn);
        mycom.Parameters.AddWithValue("@ondutytime", strOndutytime);
        mycom.Parameters.AddWithValue("@offdutytime", strOfftime);
        mycom.Parameters.AddWithValue("@type", strType);
        mycom.Parameters.AddWithValue("@checkdate", strCdate);
        mycom.Parameters.AddWithValue("@username", strUsername);
        mycom.Parameters.AddWithValue("@ondutystate", strType);
        mycom.Parameters.AddWithValue("@offdutystate", strType);
        mycom.Parameters.AddWithValue("@otherwhys", strTheWhys);
        mycom.ExecuteNonQuery();
        Response.Write("<script>alert('保存成功!!');window.location.href='Check.aspx';</script>");
        myconn.Close();
    }
}
