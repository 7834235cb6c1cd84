/*
 * Creates or edits a plan (topic plus editor content) in the [Plan] table for the logged-in user.
 * With PlanId present, the first load reads that plan, limited to the user's own rows, into
 * txTitle and WebEditor1 and hides Submit1. Without PlanId it hides Button1. Submit1 inserts a new
 * row and Button1 updates the PlanId row, and both send the browser to PlanManage.aspx through a
 * script.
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

public partial class UserWork_MyPlan : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if ((Session["UserName"] == null))
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Response.End aborts the request, so the session is known to be set in every handler
            // below.
            Response.End();
        }
        if (!this.IsPostBack)
        {
            if (Request["PlanId"] != null)
            {
                this.Submit1.Visible = false;
                // 更新我的计划
                int PlanId = Convert.ToInt32(Request["PlanId"].ToString());
                SqlConnection myConn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
                myConn.Open();
                // Plan is bracketed because PLAN is a reserved word in T-SQL. The username filter
                // limits reads to the user's own plans.
                string sqlSel = "select * from [Plan] where planid=" + PlanId + " and username=@username";
                SqlCommand mycmmd = new SqlCommand(sqlSel, myConn);
                mycmmd.Parameters.AddWithValue("@username", Session["UserName"].ToString());
                SqlDataReader myReader = mycmmd.ExecuteReader();
                // The result of Read is not checked. When no row matches, such as another user's
                // PlanId, the column access below throws InvalidOperationException.
                myReader.Read();
                this.txTitle.Value = myReader["topic"].ToString();
                this.WebEditor1.Text = myReader["Content"].ToString();
                myConn.Close();

            }
            else
            {
                Button1.Visible = false;
            }

        }
    }
    protected void Submit1_ServerClick(object sender, EventArgs e)
    {
        // Both fields are required. Content is checked after trimming but stored untrimmed here,
        // while Button1_Click stores it trimmed.
        if (this.txTitle.Value.Trim() == "" || this.WebEditor1.Text.Trim() == "")
        {
            Response.Write("<script>alert('请填写完整信息！')</script>");
            return;
        }
        SqlConnection myConn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myConn.Open();
        DateTime Time = System.DateTime.Now;
        string PlanTopic = txTitle.Value.Trim();
        string PlanContent = WebEditor1.Text;
        string UserName = Session["UserName"].ToString();
        string sqlSel = "insert  [Plan] (addtime,content,topic,username) values(@addtime,@content,@topic,@username)";
        SqlCommand myCmmd = new SqlCommand(sqlSel, myConn);
        // The add time is saved as a string in the server culture's format.
        myCmmd.Parameters.AddWithValue("@addtime", Time.ToString());
        myCmmd.Parameters.AddWithValue("@content", PlanContent);
        myCmmd.Parameters.AddWithValue("@topic", PlanTopic);
        myCmmd.Parameters.AddWithValue("@username", UserName);
        myCmmd.ExecuteNonQuery();
        Response.Write("<script>alert('保存成功！！');window.location.href='PlanManage.aspx';</script>");
        myConn.Close();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Write(txTitle.Value);

        int PlanId = Convert.ToInt32(Request["PlanId"].ToString());

        SqlConnection myConn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myConn.Open();
        // PlanId is converted to int before being joined into the SQL; the username condition
        // makes a foreign PlanId update nothing, yet the success alert still appears.
        string strSql = "update [Plan] set Topic=@Topic,Content=@Content where PlanId=" + PlanId + " and username=@username";
        SqlCommand cmmd = new SqlCommand(strSql, myConn);
        cmmd.Parameters.AddWithValue("@Topic", txTitle.Value.Trim());
        cmmd.Parameters.AddWithValue("@Content", WebEditor1.Text.Trim());
        cmmd.Parameters.AddWithValue("@username", Session["UserName"].ToString());
        cmmd.ExecuteNonQuery();
        Response.Write("<script>alert('修改成功！');window.location.href='PlanManage.aspx';</script>");
        myConn.Close();

    }
}
