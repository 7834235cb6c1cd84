/*
 * Adds a new calendar entry or edits an existing one. When the query has an id, the first load
 * fills the title, content and time fields from SelectCalendars, and saving updates that
 * CalendarID row with parameters. Without an id, saving inserts a new entry through SqlInsert for
 * the teacher ID looked up from the session user name.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class CalendarManage_See : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // A non-numeric id makes Convert.ToInt32 throw here, outside the try below, so the
                // page fails instead of showing the alert.
                int id = Convert.ToInt32(Request["id"].ToString());
                ArrayList a = new ArrayList();
                Sqlselete c = new Sqlselete();
                try
                {
                    a = c.SelectCalendars(id);
                    // Fills the fields by list position: item 0 is the title, item 1 the content
                    // and item 2 the time.
                    TextBox2.Text = a[2].ToString();
                    txName.Value = a[0].ToString();
                    txDes.Value = a[1].ToString();
                }
                catch
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");

                }
            }
        }
    }
    protected void bnSave_ServerClick(object sender, EventArgs e)
    {
        // All three fields are required; text that is only whitespace counts as empty.
        if (txDes.Value.Trim() == "" || txName.Value.Trim() == "" || TextBox2.Text.Trim() == "")
        {
            Response.Write("<script>alert('请输入详细信息!!')</script>");
            return;
        }
        string strSQl;
        strSQl = "update Calendar set Motif=@Motif,Content=@Content,addtime=@addtime  where CalendarID=@CalendarID";
        System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        try
        {
            if (Request["id"] == null)
            {
                // The insert path returns before con is opened, so the connection is used only for
                // the update.
                new SqlInsert().InsertCalendar(new Sqlselete().SelectTeacherID(Session["UserName"].ToString()), txName.Value.Trim(), txDes.Value.Trim(), TextBox2.Text);
                Response.Write("<script>alert('添加成功！！')</script>");
                return;
            }
            con.Open();
            System.Data.SqlClient.SqlCommand com = new System.Data.SqlClient.SqlCommand(strSQl, con);
            com.Parameters.AddWithValue("@Motif", txName.Value.Trim());
            com.Parameters.AddWithValue("@Content", txDes.Value.Trim());
            com.Parameters.AddWithValue("@addtime", TextBox2.Text);
            // The id is passed as the raw query string; SQL Server converts it when comparing it
            // with CalendarID.
            com.Parameters.AddWithValue("@CalendarID", Request["id"].ToString());
            com.ExecuteNonQuery();
            Response.Write("<script>alert('修改成功！！')</script>");
            con.Close();
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
    }
}
