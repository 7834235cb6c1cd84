/*
 * Loads rows from the database named by the "Connection" app setting into ADO.NET containers that
 * pages can bind to. Each method opens its own connection, fills a new DataSet through a
 * SqlDataAdapter with one SELECT, closes the connection and returns the result. No state is kept
 * between calls, so the methods can be called in any order.
 */
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

/// <summary>
///Bind 的摘要说明
/// </summary>
public class Bind
{
	public Bind()
	{
	}
    public DataTable GetTab(int id)//导航的方法
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        // The id is joined straight into the SQL text, and rows come back ordered by indexid. For
        // example, id 3 gives "where tabid=3 order by indexid".
        string sql = "select Name,Url from Tab where tabid=" + id + " order by indexid ";
        conn.Open();
        SqlDataAdapter ad = new SqlDataAdapter(sql, conn);
        DataSet ds = new DataSet();
        ad.Fill(ds);
        conn.Close();
        // Only the first table is returned, since the single query fills just that one. An
        // unmatched id yields an empty table, not null.
        return ds.Tables[0];
    }
    public DataSet ClassInfo()//填充班级信息的方法
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // Newest classes come first because rows are sorted by EntranceTime descending.
        string sql = "select * from ClassInfo order by EntranceTime desc";
        SqlDataAdapter ad = new SqlDataAdapter(sql,conn);
        DataSet ds = new DataSet();
        ad.Fill(ds);
        conn.Close();
        return ds;
    }

    public DataSet studentInfo()//填充学員信息数据集方法
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string sql = "select * from studentInfo";
        SqlDataAdapter ad = new SqlDataAdapter(sql, conn);
        DataSet ds = new DataSet();
        ad.Fill(ds);
        conn.Close();
        return ds;
    }

    public DataSet Teaccher()//填充教师信息数据集的方法
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string sql = "select * from TeacherInfo";
        SqlDataAdapter ad = new SqlDataAdapter(sql, conn);
        DataSet ds = new DataSet();
        ad.Fill(ds);
        conn.Close();
        return ds;
    }
}
