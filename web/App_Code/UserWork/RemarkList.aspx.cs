/*
 * Shows the comments on one news item, named by the NewsId request value, newest first. It adds a
 * count label and a link back to News.aspx. Bind runs once on the first request.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public class UserWork_RemarkList : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    protected global::System.Web.UI.WebControls.GridView GridView1;
    
    protected global::System.Web.UI.WebControls.Label Label1;
    
    protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e) {
        if (Session["UserName"] == null) {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        if (!IsPostBack) {
            Bind();
        }
    }

    public void Bind() {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // Convert.ToInt32 makes the id an integer before it is joined into the text, so a
        // non-numeric NewsId throws before the query runs. The CASE keeps anonymous userIDs as
        // they are and swaps every other userID for the employee's name.
        string sql = "select (case userID when '匿名' then '匿名' else (select [name] from employee where username = userid )end) as [name],[content],pubdate from NewsRemark where NewID=" + Convert.ToInt32(Request["NewsId"].ToString()) + " order by ID desc";
        SqlDataAdapter adapter = new SqlDataAdapter(sql, conn);
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        GridView1.DataSource = ds;
        GridView1.DataBind();
        // The count is the number of rows returned, so an item with no comments shows zero.
        Label1.Text = "共" + ds.Tables[0].Rows.Count + "条评论";
        conn.Close();
    }

    protected void LinkButton1_Click(object sender, EventArgs e) {
        Response.Redirect("News.aspx");
    }
}
