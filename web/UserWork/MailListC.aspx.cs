/*
 * Lists the logged-in user's Draft rows in GridView1, where the user can page through them, open
 * them, filter them by date or delete them. Bind reloads the full list for the session user and
 * runs after paging and deletion. bnQuery_ServerClick instead binds only the drafts whose addDate
 * falls in the chosen range. Deleting a draft first reads its Appurtenance folder name, then
 * removes that folder's files under upfiles/mailFiles/<lower-cased user name>, then deletes the
 * row. Editing a row redirects to MailReadC.aspx with the draft id.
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

public partial class UserWork_MailListC : System.Web.UI.Page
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
            // The grid is bound only on the first request. On postbacks it keeps its rows through
            // view state, so the row events can still read DataKeys.
            Bind();
        }
    }
    public void Bind()
    {
        SqlConnection mycon = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        mycon.Open();
        string sql = "select * from Draft where Username=@Username";
        SqlDataAdapter sda = new SqlDataAdapter(sql, mycon);
        sda.SelectCommand.Parameters.AddWithValue("@Username", Session["UserName"].ToString());
        DataSet ds = new DataSet();
        sda.Fill(ds);
        GridView1.DataSource = ds;
        GridView1.DataBind();
        mycon.Close();
    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            return;
        }
        SqlConnection mycon = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        mycon.Open();
        // The event's row index picks that row's data key, which is the draft id, parsed as an int
        // before it is joined into the SQL text.
        int sid = Convert.ToInt32(GridView1.DataKeys[e.RowIndex].Value.ToString());
        string sql1 = "select Appurtenance from Draft where DraftId=" + sid + "";
        SqlCommand cmd1 = new SqlCommand(sql1, mycon);
        SqlDataReader dr = cmd1.ExecuteReader();
        dr.Read();
        string att = dr["Appurtenance"].ToString();
        mycon.Close();
        // The folder path uses the lower-cased session name, the same form the mail-reading pages
        // use to find attachments.
        string username = Session["UserName"].ToString().ToLower();
        if (Directory.Exists(Server.MapPath("~/upfiles/mailFiles/" + username + "\\" + att + "")))
        {
            string[] filearr = Directory.GetFiles(Server.MapPath("~/upfiles/mailFiles/" + username + "\\" + att + ""));
            // Only files directly inside the folder are removed; the folder itself and any
            // subfolders remain.
            for (int i = 0; i < filearr.Length; i++)
            {
                if (File.Exists(filearr[i]))
                {
                    File.Delete(filearr[i]);
                }
            }

        }
        SqlConnection mycon2 = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        mycon2.Open();
        // The row is deleted only after the files. If a file deletion throws, the draft row stays.
        string sql = "delete from Draft  where DraftId =" + sid + "";
        SqlCommand cmd = new SqlCommand(sql, mycon2);
        cmd.ExecuteNonQuery();
        Response.Write("<script>alert('删除成功！')</script>");
        mycon2.Close();
        Bind();
    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        int sid = Convert.ToInt32(GridView1.DataKeys[e.NewEditIndex].Value.ToString());
        // Edit acts as "open". The redirect ends the request, so the grid never enters edit mode.
        Response.Redirect("MailReadC.aspx?sid=" + sid + "");
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Normal and Alternate are the only states of a row that is neither being edited nor
            // selected.
            if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)//没对行做编辑或更改
            {
                ((LinkButton)e.Row.Cells[4].Controls[0]).Attributes.Add("onclick", "javascript:return confirm('你确认要删除吗?')");//为删除按钮（LinkButton）添加客户端确认
            }
        }
    }
    protected void bnQuery_ServerClick(object sender, EventArgs e)
    {
        if (txFDate.Value == "" || txTDate.Value == "")
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请输入日期！')</script>");
            return;
        }
        // Convert.ToDateTime throws FormatException on text it cannot parse, and nothing here
        // catches it.
        DateTime tbegin = Convert.ToDateTime(txFDate.Value);
        DateTime tend = Convert.ToDateTime(txTDate.Value);

        SqlConnection mycon = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        mycon.Open();
        // BETWEEN includes both ends. An end date with no time part means midnight at the start of
        // that day, so drafts later that day fall outside the range.
        string sql = "select * from Draft where addDate between @tbegin and @tend and UserName=@UserName";
        SqlDataAdapter sda = new SqlDataAdapter(sql, mycon);
        sda.SelectCommand.Parameters.AddWithValue("@tbegin", tbegin);
        sda.SelectCommand.Parameters.AddWithValue("@tend", tend);
        sda.SelectCommand.Parameters.AddWithValue("@UserName", Session["UserName"].ToString());
        DataSet ds = new DataSet();
        sda.Fill(ds);
        GridView1.DataSource = ds;
        GridView1.DataBind();
        mycon.Close();
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Paging calls Bind, which reloads the unfiltered list, so any date filter from bnQuery is
        // dropped when the page changes.
        GridView1.PageIndex = e.NewPageIndex;
        Bind();
    }
}
