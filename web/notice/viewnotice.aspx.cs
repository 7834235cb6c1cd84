/*
 * Shows one notice, chosen by the noticeID query value, with download links for its attachments,
 * and records that the current user has read it. The public fields are filled from the notice
 * record and, because they are public, the page markup can read them. Attachments are found by
 * listing the folder ~/upfiles/ntsFiles/{author}/{att}, the same layout the add page writes. The
 * read is recorded on every load, postbacks included, and any failure there is ignored.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;

public partial class notice_viewnotice : System.Web.UI.Page
{
    public string title = "";
    public string addtime = "";
    public string username = "";
    public string name = "";
    public string content = "";
    public string attBag = "";
    /// <summary>
    /// Built up as an HTML fragment of file names and download links.
    /// </summary>
    public string attContent = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        string noticeID = Request.QueryString["noticeID"].ToString();
        Sqlselete select = new Sqlselete();
        SqlDataReader rd = select.selectNoticeItems(noticeID);

        // Label1 is shown only when a notice row is read; the code below hides it again if the
        // folder holds no files.
        while (rd.Read())
        {
            title = rd["title"].ToString();
            addtime = rd["addtime"].ToString();
            name = rd["name"].ToString();
            username = rd["username"].ToString();
            content = rd["content"].ToString();
            attBag = rd["att"].ToString();
            Label1.Text = "附件：";
            Label1.Visible = true;
        }
        rd.Close();
        // The path is resolved relative to this page's folder.
        if (System.IO.Directory.Exists(Server.MapPath(@"..\upfiles\ntsFiles\" + username.ToLower() + @"\" + attBag)))
        {
            string[] fileNames = System.IO.Directory.GetFiles(Server.MapPath(@"..\upfiles\ntsFiles\" + username.ToLower() + @"\" + attBag));
            if (fileNames.Length == 0)
            {
                Label1.Visible = false;
            }
            else
            {
                for (int i = 0; i < fileNames.Length; i++)
                {
                    fileNames[i] = fileNames[i].Replace('/', '\\');
                    if (fileNames[i] == "")
                    {
                        Label1.Visible = false;
                    }
                    else
                    {
                        attContent += Server.HtmlEncode(fileNames[i].Substring(fileNames[i].LastIndexOf(@"\") + 1, fileNames[i].Length - fileNames[i].LastIndexOf(@"\") - 1)) + 
                            " <a href=\"\\upfiles\\ntsFiles\\" +
                            username.ToLower() +@"\" + attBag +@"\"+ Uri.EscapeDataString(fileNames[i].Substring(fileNames[i].LastIndexOf(@"\") + 1, fileNames[i].Length - fileNames[i].LastIndexOf(@"\") - 1)) + 
                            "\" >下载</a> <br/>";
                    }
                }
            }
        }
        // noticeRead swallows its errors, such as a non-numeric noticeID, so the notice still
        // displays.
        noticeRead(noticeID);
    }
    protected void noticeRead(string noticeID)
    {
        try
        {
            string username = Session["UserName"].ToString();
            SqlInsert insert = new SqlInsert();
            insert.insertNtsRead(username, Convert.ToInt32(noticeID));
        }
        catch
        { }
    }
}
