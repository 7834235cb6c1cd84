/*
 * Lists the logged-in user's notepad entries, filters them by date range, opens one, and deletes
 * one along with its attachment files. Bind loads every entry of the session user; it runs on the
 * first request and on each page change. The query button binds a filtered set instead. A delete
 * reads the entry's user name and file folder, empties that folder under upfiles/diaryFiles,
 * removes the database row and rebinds the full list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class CalendarManage_Notepad : System.Web.UI.Page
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
            Bind();
        }
    }
    public void Bind()
    {
        string username = Session["UserName"].ToString();
        Sqlselete s = new Sqlselete();
        try
        {
            DataSet ds = s.selectAllDiaryWithUsername(username);
            grdDiary.DataSource = ds.Tables[0];
            grdDiary.DataBind();
        }
        catch { }
    }
    protected void bnQuery_ServerClick(object sender, EventArgs e)
    {
        // Both dates start at the current time but are used only after both conversions succeed.
        // If either conversion fails, an alert is shown and the grid is left as it was.
        DateTime dateStart = DateTime.Now;
        DateTime dateEnd = DateTime.Now;
        try
        {
            dateStart = Convert.ToDateTime(TextBox1.Text);
            dateEnd = Convert.ToDateTime(TextBox2.Text);

        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请输入正确的日期格式！');</script>");
            return;
        }

        string username = Session["UserName"].ToString();
        Sqlselete s = new Sqlselete();
        try
        {
            DataSet ds = s.selectAllDiaryWithUsernameAndTime(username, dateStart, dateEnd);
            // The filtered result binds the whole DataSet, while Bind uses its first table. A page
            // change after filtering calls Bind, which brings back the unfiltered list.
            grdDiary.DataSource = ds;
            grdDiary.DataBind();
        }
        catch { }


    }
    protected void grdDiary_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdDiary.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString();
        Response.Redirect("DiaryView.aspx?id=" + id);
    }
    protected void LinkButton2_Command(object sender, CommandEventArgs e)
    {
        int id = Convert.ToInt32(e.CommandArgument);
        Sqlselete sleceted = new Sqlselete();
        SqlDataReader dr = sleceted.selectDiaryWithID(id);
        string username = "";
        string files = "";
        // The loop keeps the values of the last row read, and the reader is closed before any file
        // work starts.
        while (dr.Read())
        {
            username = dr["username"].ToString().ToLower();
            files = dr["file"].ToString();
        }
        dr.Close();
        // Only the files inside the entry's folder are deleted, and the folder itself stays. If
        // the folder is missing, the code goes straight to deleting the row.
        if (Directory.Exists(Server.MapPath("~/upfiles/diaryFiles/" + username + "\\" + files)))
        {
            string[] attFile = Directory.GetFiles(Server.MapPath("~/upfiles/diaryFiles/" + username + "\\" + files));
            for (int i = 0; i < attFile.Length; i++)
            {
                if (File.Exists(attFile[i]))
                {
                    File.Delete(attFile[i]);
                }
            }
        }
        SqlDelete delete = new SqlDelete();
        bool result = delete.deleteNotePaper(id);
        if (result == true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('删除成功！');</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('删除失败，请重试或联系管理员！');</script>");
        }
        Bind();
    }
}
