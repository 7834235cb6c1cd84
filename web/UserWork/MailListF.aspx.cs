/*
 * Lists the mail the signed-in user has sent, read from SendMail by sender name, in a GridView
 * with paging, a date-range filter, a link to the reading page and a delete action. Bind reloads
 * the full list and runs on every Page_Load, postbacks included, so any handler that changes the
 * grid runs after it and rebinds again. Deleting a row also removes the files in that mail's
 * attachment folder under the user's upfiles/mailFiles directory before the row itself goes.
 */
using System;
using System.Data;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class UserWork_MailListF : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        Bind();
    }
    public void Bind()
    {
        SqlConnection myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myconn.Open();
        string sql = "select * from SendMail where sendname=@sendname order by sid desc";
        SqlDataAdapter myda = new SqlDataAdapter(sql, myconn);
        myda.SelectCommand.Parameters.AddWithValue("@sendname", Session["UserName"].ToString());
        DataSet myds = new DataSet();
        myda.Fill(myds);
        GridView1.DataSource = myds;
        GridView1.DataBind();
        // The count label reflects the unfiltered list only; the date query below rebinds the grid
        // without updating it.
        Label1.Text = "共" + myds.Tables[0].Rows.Count + "条记录";
        myconn.Close();
    }
    protected void bnQuery_ServerClick(object sender, EventArgs e)
    {
        if (txFDate.Value == "" || txTDate.Value == "")
        {
            Response.Write("<script>alert('请选择时间！')</script>");
        }
        else
        {
            // Both dates are parsed with the server culture and passed back as strings; BETWEEN
            // includes both ends.
            DateTime tempFT = Convert.ToDateTime(txFDate.Value);
            DateTime tempTT = Convert.ToDateTime(txTDate.Value);
            SqlConnection myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            myconn.Open();
            string sql = "select * from SendMail where Pubdate between @fromdate and @todate" +
           " and SendName=@sendname";
            SqlDataAdapter myda = new SqlDataAdapter(sql, myconn);
            myda.SelectCommand.Parameters.AddWithValue("@fromdate", tempFT.ToString());
            myda.SelectCommand.Parameters.AddWithValue("@todate", tempTT.ToString());
            myda.SelectCommand.Parameters.AddWithValue("@sendname", Session["UserName"].ToString());
            DataSet myds = new DataSet();
            myda.Fill(myds);
            GridView1.DataSource = myds;
            GridView1.DataBind();
            myconn.Close();
        }
    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // The grid's Edit command is used only to open MailReadF.aspx for the row's key.
        String sid = GridView1.DataKeys[e.NewEditIndex].Value.ToString();
        Response.Redirect("MailReadF.aspx?sid=" + sid);
    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            return;
        }
        int sid = Convert.ToInt32(GridView1.DataKeys[e.RowIndex].Value.ToString());
        string UserNames = Session["UserName"].ToString().ToLower();
        Sqlselete stl = new Sqlselete();
        // Sqlselete is asked for the SendMail row with this sid; its appurtenance value names a
        // folder under the user's mail folder, which SendPost fills with a yyyyMMddHHmmss
        // timestamp.
        DataSet dsfile = stl.selectSendMailWithSid(sid.ToString());
        if(dsfile.Tables.Count != 0)
        {
           string  appurtenance = dsfile.Tables[0].Rows[0]["appurtenance"].ToString().Trim();   

           if(Directory.Exists(Server.MapPath("~/upfiles/mailFiles/"+UserNames+"\\"+appurtenance+"")))
              {
                 // Only the files are removed; the folder itself remains.
                 string[] del = Directory.GetFiles(Server.MapPath("~/upfiles/mailFiles/"+UserNames+"\\"+appurtenance+""));
                 for(int i = 0;i<del.Length;i++)
                  {
                   if(File.Exists(del[i]))
                   {
                    File.Delete(del[i]);
                   }
                  }
              }
        }
        
        SqlConnection myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myconn.Open();

        // The row is deleted after its files, and Bind then reloads the grid so the removed row
        // disappears.
        string sql = "delete from SendMail where sid=" + sid;
        SqlCommand cmd = new SqlCommand(sql, myconn);
        cmd.ExecuteNonQuery();
        myconn.Close();

        Bind();
        Response.Write("<script>alert('删除成功!')</script>");
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Rows in edit or selected state carry combined flags and so get no confirm; the fifth
            // cell's first control is taken to be the delete LinkButton.
            if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
            {
                ((LinkButton)e.Row.Cells[4].Controls[0]).Attributes.Add("onclick", "javascript:return confirm('你确认要删除吗?')");

            }
        }
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Paging always reloads through Bind, so a date filter is not kept across pages.
        GridView1.PageIndex = e.NewPageIndex;
        this.Bind();
    }
}
