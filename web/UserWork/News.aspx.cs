/*
 * Lists news titles with their type names in GridView1, newest first, and filters them by type
 * through DropDownList1. The first load fills the drop-down from NewsType, puts a placeholder at
 * index 0, and calls Bind. Picking a type rebinds the grid with that TypeId. The grid's edit
 * command is used only to open NewsView.aspx for the row.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Sql;
using System.Data.SqlClient;

public partial class UserWork_News : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if ((Session["UserName"] == null))
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        if (!this.IsPostBack)
        {
            SqlConnection myConn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            myConn.Open();
            string strsql = "select * from NewsType ";
            SqlCommand myCmmd = new SqlCommand(strsql, myConn);
            SqlDataReader myData = myCmmd.ExecuteReader();
            
            while (myData.Read())
            {
                // Type is shown and NTID is the value; the filter compares that value against
                // News.TypeId.
                this.DropDownList1.Items.Add(new ListItem(myData["Type"].ToString(),myData["NTID"].ToString()));
            }
            // The placeholder's value equals its text, so choosing it makes Convert.ToInt32 fail
            // and the catch show the choose-a-category alert.
            this.DropDownList1.Items.Insert(0, "请选择...");
            myConn.Close();
            Bind();
        }


    }
    public void Bind()
    {
        SqlConnection myConn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myConn.Open();
        // An inner join on TypeId, so news whose TypeId matches no NewsType row never appears.
        string strShow = "select News.NewsID,News.title,NewsType.Type,News.pubdate from News,NewsType where News.TypeId=NewsType.NTID order by News.pubdate desc";
        SqlDataAdapter myAda = new SqlDataAdapter(strShow, myConn);
        DataSet myDs = new DataSet();
        myAda.Fill(myDs);
        this.GridView1.DataSource = myDs;
        this.GridView1.DataBind();
        this.Label1.Text = "共有" + myDs.Tables[0].Rows.Count + "条记录";
        myConn.Close();
    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        string Key = this.GridView1.DataKeys[e.NewEditIndex].Value.ToString();
        // Redirect ends the response before edit mode starts, so no row is ever edited in place.
        Response.Redirect("NewsView.aspx?id=" + Key);
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            SqlConnection myConn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            myConn.Open();
            // The selected value is converted to int before concatenation, so only numeric text
            // reaches the SQL; zero matches bind an empty grid.
            string strclass = "select News.NewsID,News.title,NewsType.Type,News.pubdate from News,NewsType where News.TypeId=NewsType.NTID and TypeId=" + Convert.ToInt32(this.DropDownList1.SelectedItem.Value.ToString());
            SqlDataAdapter myAda = new SqlDataAdapter(strclass, myConn);
            DataSet myDs = new DataSet();
            myAda.Fill(myDs);
            this.GridView1.DataSource = myDs;
            this.GridView1.DataBind();
            this.Label1.Text = "共" + myDs.Tables[0].Rows.Count + "条新闻";
            myConn.Close();
        }
        catch
        {
            Response.Write("<script>alert('请选择类别！')</script>");
        }
    }
}
