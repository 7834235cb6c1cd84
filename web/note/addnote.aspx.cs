/*
 * Lets a user with the "noticeadd" permission write a notice and stage attachments before saving
 * it. Attachments are uploaded into a per-user tempFiles folder under ~/upfiles/ntsFiles, and the
 * first, non-postback load empties that folder so files from an earlier visit are not carried
 * over. The upload and delete handlers change that folder and then rebuild the attachment list
 * from what is on disk. On submit, the staged files are copied into a new folder named by the
 * submission time (yyyyMMddHHmmss) and the staging folder is emptied. The same timestamp string is
 * stored with the notice, so the attachments can later be found from the record.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class note_addnote : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request, postbacks included, so the login and permission checks also guard
    /// each button handler.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Response.End stops the page here, so the code below never reads a session value that
            // is absent.
            Response.End();
        }
        string moduleValue = "noticeadd";
        string username = Session["username"].ToString();
        Sqlselete select = new Sqlselete();
        try
        {
            // A false result, or any exception from the permission lookup, sends the user to the
            // reminder page with action=1.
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

        // The staging folder is prepared only on the first load; on postbacks it keeps the files
        // uploaded so far.
        if (!IsPostBack)
        {
            // Lower-casing gives one folder name however the login name is cased, matching the
            // other handlers.
            string username1 = Session["UserName"].ToString().ToLower();
            // There are three cases: with no user folder, both folders are created; with a user
            // folder but no tempFiles, tempFiles is created; otherwise any staged files are
            // deleted.
            if (!System.IO.Directory.Exists(Server.MapPath(@"~/upfiles/ntsFiles/" + username1)))
            {
                System.IO.Directory.CreateDirectory(Server.MapPath(@"~/upfiles/ntsFiles/" + username1));
                System.IO.Directory.CreateDirectory(Server.MapPath(@"~/upfiles/ntsFiles/" + username1 + @"\tempFiles"));
            }
            else
            {
                if (!System.IO.Directory.Exists(Server.MapPath(@"~/upfiles/ntsFiles/" + username1 + @"\tempFiles")))
                {
                    System.IO.Directory.CreateDirectory(Server.MapPath(@"~/upfiles/ntsFiles/" + username1 + @"\tempFiles"));
                }
                else
                {
                    string[] fileNames = System.IO.Directory.GetFiles(Server.MapPath(@"~/upfiles/ntsFiles/" + username1 + @"\tempFiles"));
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        if (System.IO.File.Exists(fileNames[i]))
                        {
                            System.IO.File.Delete(fileNames[i]);
                        }
                    }
                }
            }
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
        }
        DateTime dtn = System.DateTime.Now;
        // This timestamp string is also the att value passed to InsertNotice, which ties the
        // record to this folder.
        string path = Server.MapPath(@"~/upfiles/ntsFiles/" + Session["username"].ToString().ToLower() + @"\" + dtn.ToString("yyyyMMddHHmmss"));
        System.IO.Directory.CreateDirectory(path);

        string[] fileNames1 = System.IO.Directory.GetFiles(Server.MapPath(@"~/upfiles/ntsFiles/" + Session["username"].ToString().ToLower() + @"\tempFiles"));
        for (int i = 0; i < fileNames1.Length; i++)
        {
            // Splitting on both separators and taking the last piece gives the bare file name,
            // e.g. "...\tempFiles\a.doc" gives "a.doc".
            String[] tmpPath = fileNames1[i].Split(new char[]{'\\', '/'});
            System.IO.File.Copy(fileNames1[i], path + @"\" + tmpPath[(tmpPath.Length - 1)], true);
        }
        // Deleting starts only after every copy has finished, so a failed copy throws before any
        // staged file is removed.
        for (int i = 0; i < fileNames1.Length; i++)
        {
            if (System.IO.File.Exists(fileNames1[i]))
            {
                System.IO.File.Delete(fileNames1[i]);
            }
        }
        string Session_name = Session["username"].ToString();
        string title = txtTitle.Text.Trim();
        string content = WebEditor1.Text;
        SqlInsert insert = new SqlInsert();
        // One dtn value serves as both the add time and the folder name, which keeps the two in
        // step.
        bool b = insert.InsertNotice(Session_name, dtn, title, content, dtn.ToString("yyyyMMddHHmmss"));
        if (b)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('提交成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('提交失败，请重试或联系管理员！')</script>");
        }
    }
    protected void btnUpLoad_Click(object sender, EventArgs e)
    {
        if (FileUpload1.FileName == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请选择文件后上传')</script>");
        }
        else
        {
            FileUpload1.SaveAs(Server.MapPath(@"~/upfiles/ntsFiles/" + Session["username"].ToString().ToLower() + @"\tempFiles\" + FileUpload1.FileName));
            // The list mirrors the folder contents, so rebinding after the save makes the new file
            // appear.
            lstAttBind();
        }
    }
    /// <summary>
    /// Rebuilds lstAtt from the file names in the staging folder, so the list always reflects the
    /// disk rather than view state.
    /// </summary>
    protected void lstAttBind()
    {
        String[] fileNames = System.IO.Directory.GetFiles(Server.MapPath(@"~/upfiles/ntsFiles/" + Session["username"].ToString().ToLower() + @"\tempFiles"));
        lstAtt.Items.Clear();
        for (int i = 0; i < fileNames.Length; i++)
        {
            String[] fileName = fileNames[i].Split(new char[] { '\\', '/' });
            lstAtt.Items.Add(fileName[fileName.Length - 1]);
        }
    }
    protected void btnDel_Click(object sender, EventArgs e)
    {

        // Nothing is deleted when no item is selected or the file no longer exists; the list is
        // rebound in either case.
        if (lstAtt.SelectedItem != null && System.IO.File.Exists(

             Server.MapPath(@"~/upfiles/ntsFiles/" + Session["username"].ToString().ToLower() + @"\tempFiles\" +

                 lstAtt.SelectedItem.Text.Trim())))
        {

            System.IO.File.Delete(

             Server.MapPath(@"~/upfiles/ntsFiles/" + Session["username"].ToString().ToLower() + @"\tempFiles\" +

                 lstAtt.SelectedItem.Text.Trim()));
        }

        lstAttBind();
    }
}
