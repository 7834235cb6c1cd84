/*
 * Shows one News row, chosen by the integer query value id, by filling public fields with its
 * title, content, date, publisher name and type name. bnSave inserts a NewsRemark row for that
 * news item and sends the user to RemarkList.aspx. allowRemark defaults to "0", so the comment
 * button is disabled unless the loaded row allows comments, and also when no row is found.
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

public partial class UserWork_NewsView : System.Web.UI.Page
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
            names = PublisherName();
            NewsTypeName = TypeName();
            // id must be present and parse as an integer. A missing value throws at ToString and a
            // non-numeric one throws in Convert.ToInt32.
            int NewsID = Convert.ToInt32(Request["id"].ToString()); 
            string strCon = ConfigurationManager.AppSettings["Connection"];
            SqlConnection scon = new SqlConnection(strCon);
            scon.Open();
            string sql = "select * from News where NewsID=" + NewsID + " ";
            SqlCommand scom = new SqlCommand(sql, scon);
            SqlDataReader dr = scom.ExecuteReader();
            if (dr.Read())
            {
                Titles = dr["title"].ToString();
                Contents = dr["Content"].ToString();
                Pubdate = dr["Pubdate"].ToString();
                allowRemark = dr["AllowRemark"].ToString();
            }
            scon.Close();
            // Remarks are disabled when the row stores 0 or when no row was read.
            if (allowRemark == "0")
            {
                bnSave.Disabled = true;
                bnSave.Value = "不可评论";
            }
        }
    }

    /// <summary>
    /// Finds the publisher through News.userid matched to Employee.Employeeid. Returns an empty
    /// string when there is no match.
    /// </summary>
    public string PublisherName()
    {
        string a = "";
        int NewsID = Convert.ToInt32(Request["id"].ToString());
        string strCon = ConfigurationManager.AppSettings["Connection"];
        SqlConnection scon = new SqlConnection(strCon);
        scon.Open();

        string sql = "select Name from Employee where Employeeid=(select userid from News where NewsID=" + NewsID + ")";
        SqlCommand scom = new SqlCommand(sql, scon);
        SqlDataReader dr = scom.ExecuteReader();
        if (dr.Read())
        {
            a = dr["Name"].ToString();
        }
        scon.Close();
        return a;
    }
    /// <summary>
    /// Finds the category name through News.TypeId matched to NewsType.NTID.
    /// </summary>
    public string TypeName()
    {
        int NewsID = Convert.ToInt32(Request["id"].ToString());
        string strCon = ConfigurationManager.AppSettings["Connection"];
        SqlConnection scon = new SqlConnection(strCon);
        scon.Open();

        string sql = "select type from NewsType where NTID=(select TypeId from news where NewsID=" + NewsID + ")";

        SqlCommand scom = new SqlCommand(sql, scon);
        SqlDataReader dr = scom.ExecuteReader();

        dr.Read();
        string type = dr["type"].ToString();
        scon.Close();
        return type;
    }

    protected void bnSave_ServerClick(object sender, EventArgs e)
    {
        // The check uses the trimmed length: 249 characters are accepted and 250 are rejected.
        if (txContent.Value.Trim().Length >= 250)
        {
            Response.Write("<script>alert('评论字数过多，请勿超过250字符！');</script>");
            return;
        }
        int NewsID = Convert.ToInt32(Request["id"].ToString());
        // When CheckBox1 is checked, the remark stores the session user name; otherwise it stores
        // the anonymous label.
        string userName = CheckBox1.Checked ? Session["UserName"].ToString() : "匿名"; 

        string strCon = ConfigurationManager.AppSettings["Connection"];
        SqlConnection scon = new SqlConnection(strCon);
        scon.Open();
        string sql = "insert NewsRemark (NewID,userID,content,pubdate)"
            + "values(" + NewsID + ",@userID,@content,@pubdate)";
        SqlCommand scom = new SqlCommand(sql, scon);
        scom.Parameters.AddWithValue("@userID", userName);
        scom.Parameters.AddWithValue("@content", txContent.Value.Trim());
        scom.Parameters.AddWithValue("@pubdate", DateTime.Now.ToString());
        scom.ExecuteNonQuery();
        // After the insert, the client script shows the success alert and then loads
        // RemarkList.aspx for the same NewsID.
        Response.Write("<script>alert('发布成功！！');window.location.href='RemarkList.aspx?NewsID=" + NewsID + "';</script>");
        scon.Close();
    }

    //此函数用来获取姓名
    public string Name(string username)        
    { 
        // Returns Employee.Name for the given username, or an empty string if none matches. A null
        // username is searched as an empty string.
        string a = "";
        int NewsID = Convert.ToInt32(Request["id"].ToString());
        string strCon = ConfigurationManager.AppSettings["Connection"];
        SqlConnection scon = new SqlConnection(strCon);
        scon.Open();

        string sql = "select Name from Employee where username=@username";
        SqlCommand scom = new SqlCommand(sql, scon);
        scom.Parameters.AddWithValue("@username", username ?? "");
        SqlDataReader dr = scom.ExecuteReader();
        if (dr.Read())
        {
            a = dr["Name"].ToString();
        }
        scon.Close();
        return a;
    }
    private string allowRemark = "0";
    public string Titles,NewsTypeName,Contents,names,Pubdate;
    /// <summary>
    /// Opens the remark list for the news item in the current query.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        int NewsID = Convert.ToInt32(Request["id"].ToString()); 
        Response.Redirect("RemarkList.aspx?NewsID=" + NewsID);
    }
}
