/*
 * Shows one plan, chosen by the planid query value, and saves its progress. Bind reads the [plan]
 * row into public fields for the markup, and into DropDownList1 and TextBox1. btnSubmit_Click
 * updates progress and progressContent for the same planid, then calls Bind again so the form
 * shows the stored values.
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

public partial class UserWork_PlanInFo : System.Web.UI.Page
{
    public string topic;
    public string AddTime;
    public string Contents;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        if (!IsPostBack)
        {
            Bind();
        }
    }

    protected void Bind()
    {
        SqlConnection myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myconn.Open();
        // A missing planid makes ToString throw, and non-numeric text makes Convert.ToInt32 throw.
        // Only an integer reaches the SQL text.
        int planid = Convert.ToInt32(Request.QueryString["planid"].ToString());
        string sql = "select * from [plan] where planid=" + planid + " ";
        SqlCommand mycommand = new SqlCommand(sql, myconn);
        SqlDataReader myReader = mycommand.ExecuteReader();
        // With no matching plan, the fields stay null and the controls keep their previous values.
        if (myReader.Read())
        {
            topic = myReader["topic"].ToString();
            AddTime = myReader["AddTime"].ToString();
            Contents = myReader["Content"].ToString();
            // 进展
            DropDownList1.Text = myReader["progress"].ToString();
            TextBox1.Text = myReader["progresscontent"].ToString();
        }
        myconn.Close();
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
  
        // SelectedValue is the item value, the same form that Bind selects by.
        string progress = DropDownList1.SelectedValue; // 得到进度的ID
        string progressContent = TextBox1.Text; // 内容.
        int planid = Convert.ToInt32(Request.QueryString["planid"].ToString());

        try
        {
            SqlConnection myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            myconn.Open();
            string sql = "update [plan] set progress=@progress,progressContent=@progressContent where planid=" + planid + " ";
            SqlCommand mycommand = new SqlCommand(sql, myconn);
            mycommand.Parameters.AddWithValue("@progress", progress);
            mycommand.Parameters.AddWithValue("@progressContent", progressContent);
            // A result of 1 means the plan row was updated; 0 means there is no plan with that id.
            int result = mycommand.ExecuteNonQuery();
            myconn.Close();
            if (result == 1)
            {
                // All three branches register under the key "fs", but only one branch runs, so
                // only one alert is emitted.
                ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('提交成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('提交失败，请重试或联系管理员。')</script>");
            }
        }
        catch
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('出错了，请重试或联系管理员。')</script>");
        }
       

        

        // Bind runs after success and after failure alike, reloading what is actually stored.
        Bind();
    }
}
