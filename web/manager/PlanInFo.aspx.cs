/*
 * Shows one plan record chosen by the planid query value. On the first request, Bind reads the row
 * from the [plan] table and copies its topic, add time, content, progress and progress text into
 * public fields, which the page markup reads while rendering. If no row matches, the fields stay
 * null.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
public partial class UserWork_PlanInFo : System.Web.UI.Page
{
    public string topic;
    public string AddTime;
    public string Contents;
    public string progress;
    public string progressContent;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)//记住跳转的标志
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

        SqlConnection sconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        sconn.Open();

        // planid must parse as an integer; a missing or non-numeric value throws here before any
        // query runs.
        int id = Convert.ToInt32(Request.QueryString["planid"].ToString());
        // plan is a reserved word in SQL Server, hence the brackets around the table name.
        string sql = "select * from [plan] where planid=" + id + " ";
        SqlCommand scmd = new SqlCommand(sql, sconn);
        SqlDataReader srdr = scmd.ExecuteReader();
           if(srdr.Read())
        {
            topic = srdr["topic"].ToString();
            AddTime = srdr["AddTime"].ToString();
            Contents = srdr["Content"].ToString();
            progress = srdr["progress"].ToString();
            progressContent = srdr["progresscontent"].ToString();
           
        }
      
        sconn.Close();
    }
}
