/*
 * Creates a notepad entry with file attachments for the logged-in user. Attachments are staged in
 * a tempFiles folder under upfiles/diaryFiles, inside a folder named by the lower-cased session
 * user name. The first page load creates these folders or empties the staging folder, each upload
 * saves into it, and the list box mirrors its contents. On save, the staged files are copied into
 * a new folder named by the current time, the staging folder is emptied, and the entry is inserted
 * together with that folder name. The code reads the session under both "UserName" and "username",
 * and ASP.NET session keys ignore case.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class CalendarManage_NewNotepad : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        // Cleanup runs only on the first request, so files uploaded through later postbacks on
        // this page stay staged until the entry is saved.
        if (!IsPostBack)
        {
            string username = Session["UserName"].ToString().ToLower();
            // A new user folder gets its tempFiles folder at once. Otherwise a missing tempFiles
            // is created, or an existing one is emptied of files left from before.
            if (!Directory.Exists(Server.MapPath("~/upfiles/diaryFiles/" + username)))
            {
                Directory.CreateDirectory(Server.MapPath("~/upfiles/diaryFiles/" + username));
                Directory.CreateDirectory(Server.MapPath("~/upfiles/diaryFiles/" + username + "\\tempFiles"));
            }
            else
            {
                if (!Directory.Exists(Server.MapPath("~/upfiles/diaryFiles/" + username + "\\tempFiles")))
                {
                    Directory.CreateDirectory(Server.MapPath("~/upfiles/diaryFiles/" + username + "\\tempFiles"));
                }
                else
                {
                    string[] AttFile = Directory.GetFiles(Server.MapPath("~/upfiles/diaryFiles/" + username + "\\tempFiles"));
                    for (int i = 0; i < AttFile.Length; i++)
                    {
                        if (File.Exists(AttFile[i]))
                        {
                            File.Delete(AttFile[i]);
                        }
                    }
                }
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            return;
        }
        if (txTitle.Value.Trim() == "" || txContent.Text.Trim() == "")
        {
            Response.Write("<script>alert('请输入详细信息！')</script>");
            return;
        }
        // A date that cannot be converted stops the save with an alert, before any folder is
        // created or any file is moved.
        DateTime whichDay;
        try
        {
            whichDay = Convert.ToDateTime(txtTime.Value.Trim());
        }
        catch
        {
            Response.Write("<script>alert('请输入正确的日期格式！')</script>");
            return;
        }
        DateTime today = DateTime.Now;
        // The format yyyyMMddHHmmss gives a 14-digit folder name, and the same string is passed to
        // InsertNotepaper so the entry can locate its files. Two saves within the same second
        // share one folder, and the copy below overwrites files with matching names.
        string Dir = Server.MapPath("~/upfiles/diaryFiles/" + Session["username"].ToString().ToLower()
            + "\\" + today.ToString("yyyyMMddHHmmss"));
        Directory.CreateDirectory(Dir);
        string[] AttFile1 = Directory.GetFiles(Server.MapPath("~/upfiles/diaryFiles/" + Session["username"].ToString().ToLower() + "\\tempFiles"));
        for (int i = 0; i < AttFile1.Length; i++)
        {
            string[] attName;
            // Splitting the full path on the directory separator and taking the last piece gives
            // the bare file name.
            attName = AttFile1[i].Split(Path.DirectorySeparatorChar);
            File.Copy(AttFile1[i], Dir + "\\" + attName[attName.Length - 1], true);
        }
        // Staged files are deleted only after every copy has finished, because a failing File.Copy
        // throws out of the method first and leaves them staged.
        for (int i = 0; i < AttFile1.Length; i++)
        {
            if (File.Exists(AttFile1[i]))
            {
                File.Delete(AttFile1[i]);
            }
        }
        string message = txContent.Text;
        string title = txTitle.Value.Trim();
        DateTime addTime = DateTime.Now;
        string username = Session["UserName"].ToString();
        SqlInsert s = new SqlInsert();
        // addTime and today are read from the clock separately, so the stored time can differ
        // slightly from the folder name.
        bool result = s.InsertNotepaper(message, addTime, username, title, whichDay, today.ToString("yyyyMMddHHmmss"));
        if (result == true)
        {
            Response.Write("<script>alert('保存成功！');window.location.href='Notepad.aspx';</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
    }
    protected void bnUpload_ServerClick(object sender, EventArgs e)
    {
        if (FileUpload1.FileName == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请选择文件后上传')</script>");
            return;
        }
        FileUpload1.SaveAs(Server.MapPath("~/upfiles/diaryFiles/" + Session["username"].ToString().ToLower() + "\\tempFiles\\" + FileUpload1.FileName));
        lstAttBind();
    }
    protected void lstAttBind()
    {
        string[] AttFile = Directory.GetFiles(Server.MapPath("~/upfiles/diaryFiles/" + Session["username"].ToString().ToLower() + "\\tempFiles"));
        lstAtt.Items.Clear();
        for (int i = 0; i < AttFile.Length; i++)
        {
            string[] fileName;
            fileName = AttFile[i].Split(Path.DirectorySeparatorChar);
            lstAtt.Items.Add(fileName[fileName.Length - 1]);
        }
    }
    protected void btnDel_Click(object sender, EventArgs e)
    {
        // Each list item's text is the bare file name written by lstAttBind, so it maps back to
        // the staged file. The list is rebuilt from disk afterwards either way.
        if (File.Exists(Server.MapPath("~/upfiles/diaryFiles/" + Session["username"].ToString().ToLower() + "\\tempFiles\\" + lstAtt.SelectedItem.Text.Trim())))
        {
            File.Delete(Server.MapPath("~/upfiles/diaryFiles/" + Session["username"].ToString().ToLower() + "\\tempFiles\\" + lstAtt.SelectedItem.Text.Trim()));
        }
        lstAttBind();
    }
}
