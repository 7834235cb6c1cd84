/*
 * Records a business-trip entry for the signed-in user by inserting one row into the Check table,
 * the table that also holds attendance checks. Page_Load only guards against a missing login. The
 * save handler checks the inputs, writes the row with parameters, and on success sends the browser
 * to Check.aspx.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public class UserWork_EvectionRegister : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText txArea;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtStarttime;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtEndtime;
    
    protected global::System.Web.UI.HtmlControls.HtmlTextArea txContent;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputSubmit bnSave;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e) {
        if (Session["UserName"] == null) {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
    }

    protected void bnSave_ServerClick(object sender, EventArgs e) {
        // All four fields must be non-blank after trimming; otherwise an alert is written and
        // nothing is saved.
        if (txArea.Value.Trim() == "" || txContent.Value.Trim() == "" || txtStarttime.Value.Trim() == "" || txtEndtime.Value.Trim() == "") {
            Response.Write("<script>alert('请输入详细信息！')</script>");
            return;
        }
        string userName = Session["username"].ToString();
        // The fixed type text is stored in type and in both state columns, so the row reads as a
        // trip and not as an ordinary on- or off-duty check.
        string type = "出差";
        // Start and end are kept as the trimmed strings the user typed, with no date parsing. They
        // go into the on-duty and off-duty time columns, and the area goes into otherwhys.
        string startTime = txtStarttime.Value.Trim();
        string endTime = txtEndtime.Value.Trim();
        string area = txArea.Value.Trim();
        // Joins the culture-dependent long date with the DayOfWeek enum name, for example a long
        // date followed by " Monday".
        string checkDate = DateTime.Now.ToLongDateString() + " " + DateTime.Now.DayOfWeek.ToString();
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string sql = "insert into  [Check] (ondutytime,offdutytime,type,checkdate,username,ondutystate,offdutystate,otherwhys) values (@ondutytime,@offdutytime,@type,@checkdate,@username,@ondutystate,@offdutystate,@otherwhys)";
        try {
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@ondutytime", startTime);
            cmd.Parameters.AddWithValue("@offdutytime", endTime);
            cmd.Parameters.AddWithValue("@type", type);
            cmd.Parameters.AddWithValue("@checkdate", checkDate);
            cmd.Parameters.AddWithValue("@username", userName);
            cmd.Parameters.AddWithValue("@ondutystate", type);
            cmd.Parameters.AddWithValue("@offdutystate", type);
            cmd.Parameters.AddWithValue("@otherwhys", area);
            cmd.ExecuteNonQuery();
            // The success script alerts and then navigates to Check.aspx, so the form is not shown
            // again after a save.
            Response.Write("<script>alert('登记成功！！');window.location.href='Check.aspx';</script>");
        } catch {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
        // Close is placed after the try/catch so it runs whether the insert succeeded or failed.
        conn.Close();
    }
}
