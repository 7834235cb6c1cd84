/*
 * Lets a user with the "noticedel" permission list, view, check readers of, and delete notices.
 * Page_Load checks login and permission on every request and then rebinds the grid, so each
 * handler runs after a fresh bind. To delete a notice, the code first reads its author and att
 * folder name. It then deletes the attachment files in ~/upfiles/ntsFiles/{user}/{att}, removes
 * the database record, and rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class notice_noticemanage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        // This is the same check as the add page, but against the noticedel module.
        string moduleValue = "noticedel";
        string username = Session["username"].ToString();
        Sqlselete select = new Sqlselete();
        try
        {
            bool b = select.selectRolePowerForUser(username, moduleValue);
            if (b == false)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        Bind();
    }
    protected void Bind()
    {
        try
        {
            Sqlselete select = new Sqlselete();
            DataSet ds = select.selectAllNotice();
            GridView1.DataSource = ds.Tables[0];
            GridView1.DataBind();
        }
        catch { }
    }
    protected void LinkButton2_Command(object sender, CommandEventArgs e)
    {
        string noticeID = e.CommandName;
        Sqlselete select = new Sqlselete();
        // The reader is read to the end; if it returns several rows, the values from the last row
        // are kept.
        SqlDataReader rd = select.selectNoticeWithID(noticeID);
        string username = "";
        string att = "";
        while (rd.Read())
        {
            username = rd["username"].ToString().ToLower();
            att = rd["att"].ToString();
        }
        // The reader is closed before any further database call is made.
        rd.Close();
        // Only the files are removed; the att folder itself is left in place.
        if (System.IO.Directory.Exists(Server.MapPath(@"~/upfiles/ntsFiles/" + username + @"\" + att)))
        {
           
            String[] fileNames = System.IO.Directory.GetFiles(Server.MapPath(@"~/upfiles/ntsFiles/"  + username + @"\" + att));
            for (int i = 0; i < fileNames.Length; i++)
            {
                if (System.IO.File.Exists(fileNames[i]))
                {
                    System.IO.File.Delete(fileNames[i]);
                }
            }
        }
       
        SqlDelete delete = new SqlDelete();
        // The files are deleted before the record, so a failed record delete leaves the notice
        // listed with its attachments already gone.
        bool b = delete.deleteNoticeWithID(noticeID);
        if (b)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('删除成功！')</script>");
            // The grid is rebound only on success, which drops the deleted row; on failure the
            // bind from Page_Load stands.
            Bind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('删除失败，请重试或联系管理员！')</script>");
        }
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView1.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        string noticeID = e.CommandName;
        // The CommandName carries the notice ID to the view page.
        Response.Redirect("viewnotice.aspx?noticeID=" + noticeID);
    }
    protected void btnRead_Command(object sender, CommandEventArgs e)
    {
        string noticeID = e.CommandName;
        // The CommandName carries the notice ID to the readers page.
        Response.Redirect("noticeReaded.aspx?noticeID=" + noticeID);
    }
}
