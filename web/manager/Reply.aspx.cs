/*
 * Shows one work note (a Notepaper row) and lets the viewer add a reply, a check comment or both,
 * depending on their role powers. Page_Load reads the note id into Notepaperid. BindDetails first
 * lets powerDo choose which text boxes show, then loads the note fields and builds an attachment
 * list from the owner's upload folder. txtReplySubmit_Click checks the same two powers again to
 * pick the columns to update, writes them with parameters, and reloads the details when exactly
 * one row changed. The public fields are read by the page markup.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;

public partial class CalendarManage_DiaryView : System.Web.UI.Page
{
    public string title = "";
    public string addtime = "";
    public string message = "";
    public string whichDay = "";
    public string attBag = "";//附件包名
    public string attContent = "";//包含的附件
    /// <summary>
    /// hideStart and hideEnd are either empty or HTML comment markers that wrap the attachment
    /// section to hide it.
    /// </summary>
    public string hideStart = "";//是否显示
    public string hideEnd = "";
    /// <summary>
    /// Set on every request, postbacks included, so the submit handler updates the same note that
    /// was shown.
    /// </summary>
    private string Notepaperid = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)//记住跳转的标志
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        // A missing id parameter throws here.
        Notepaperid = Request.QueryString["id"].ToString();

        if (!IsPostBack)
        {
            BindDetails();
        }
    }
    protected void BindDetails()
    {
        powerDo();
        //连接数据库获取数据

        SqlConnection myConnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myConnection.Open();
        string username = "";
        string SQLString = "select * from Notepaper where id=@id";
        //取得数据并显示

        try
        {
            SqlCommand myCommand = new SqlCommand(SQLString, myConnection);
            myCommand.Parameters.AddWithValue("@id", Notepaperid);
            SqlDataReader myReader = myCommand.ExecuteReader();
            if (myReader.Read())
            {
                title = Convert.ToString(myReader["Title"]);
                addtime = Convert.ToString(myReader["Addtime"]);
                message = Convert.ToString(myReader["message"]);
                whichDay = Convert.ToDateTime(myReader["WhichDay"]).ToShortDateString();
                // Each pair of boxes gets the same stored text; powerDo has already hidden one of
                // each pair, so the text shows in either txtReply and txtCheck or txtNoteReply and
                // txtNoteCheck.
                txtNoteReply.Text = txtReply.Text = Convert.ToString(myReader["Reply"]);
                txtNoteCheck.Text = txtCheck.Text = Convert.ToString(myReader["NoteCheck"]);
                attBag = Convert.ToString(myReader["file"]);
                // The owner's name is lower-cased before it becomes part of the attachment folder
                // path.
                username = Convert.ToString(myReader["username"]).ToLower();
            }
            myConnection.Close();
            //完成
            if (Directory.Exists(Server.MapPath("..\\upfiles\\diaryFiles\\" + username + "\\" + attBag)))
            {
                string[] myFile = Directory.GetFiles(Server.MapPath("..\\upfiles\\diaryFiles\\" + username + "\\" + attBag));
                if (myFile.Length != 0)
                {
                    for (int i = 0; i < myFile.Length; i++)
                    {
                        if (myFile[i] != "")
                        {
                            // Each entry shows the file name HTML-encoded plus a download link
                            // with the name URI-escaped. The name is the text after the last
                            // directory separator, so a file "a b.doc" is shown as is and linked
                            // as "a%20b.doc".
                            attContent = attContent + HttpUtility.HtmlEncode(myFile[i].Substring(myFile[i].LastIndexOf(Path.DirectorySeparatorChar) + 1, myFile[i].Length - (myFile[i].LastIndexOf(Path.DirectorySeparatorChar) + 1))) + " <a href=\"\\upfiles\\diaryFiles\\" + username + "\\" + attBag + "\\" + Uri.EscapeDataString(myFile[i].Substring(myFile[i].LastIndexOf(Path.DirectorySeparatorChar) + 1, myFile[i].Length - (myFile[i].LastIndexOf(Path.DirectorySeparatorChar) + 1))) + "\" >下载</a> <br/>";
                        }
                    }
                }
                else
                {
                    hideStart = "<!--";
                    hideEnd = "-->";
                }
            }
            else
            {
                hideStart = "<!--";
                hideEnd = "-->";
            }
        }
        catch
        {
        }
    }

    //选择哪里显示
    protected void powerDo()
    {
        Sqlselete sqlexe = new Sqlselete();
        bool schReply = sqlexe.selectRolePowerForUser(Session["username"].ToString(), "noteReply");
        bool schCheck = sqlexe.selectRolePowerForUser(Session["username"].ToString(), "noteCheck");
        // Each power the user holds keeps its editable box (txtReply or txtCheck) and hides the
        // matching txtNote box, while a missing power does the reverse; with neither power, the
        // submit button is disabled as well.
        if (schReply && schCheck)
        {
            txtNoteReply.Visible = false;
            txtNoteCheck.Visible = false;
        }
        else
        {
            if (schReply && !schCheck)
            {
                txtNoteReply.Visible = false;
                txtCheck.Visible = false;
            }
            else
            {
                if (!schReply && schCheck)
                {
                    txtReply.Visible = false;
                    txtNoteCheck.Visible = false;
                }
                else
                {
                    txtCheck.Visible = false;
                    txtReply.Visible = false;
                    txtReplySubmit.Enabled = false;
                }
            }
        }
    }
    protected void txtReplySubmit_Click(object sender, EventArgs e)
    {
        //获取写入的信息
        string replyMessage = txtReply.Text;
        string checkMessage = txtCheck.Text;
        //由session得到工作描报写人的名称
        string whore = Session["username"].ToString();

        string SQLString = "";
        Sqlselete sqlexe = new Sqlselete();
        // Powers are checked again at submit, so the update covers only the columns the user holds
        // power for, whatever boxes were posted.
        bool schReply = sqlexe.selectRolePowerForUser(Session["username"].ToString(), "noteReply");
        bool schCheck = sqlexe.selectRolePowerForUser(Session["username"].ToString(), "noteCheck");
        //分配写入权限
        if (schReply && schCheck)
        {
            // whoCheck reuses @whore, so the same user is recorded as both replier and checker.
            SQLString = "update Notepaper set reply=@reply,whore=@whore,retime=@retime,noteCheck=@noteCheck,whoCheck=@whore,checkTime=@checkTime where id=@id";
        }
        else
        {
            if (schReply && !schCheck)
            {
                SQLString = "update Notepaper set reply=@reply,whore=@whore,retime=@retime where id=@id";
            }
            else
            {
                if (!schReply && schCheck)
                {
                    SQLString = "update Notepaper set noteCheck=@noteCheck,whoCheck=@whore,checkTime=@checkTime where id=@id";
                }
                else
                {
                    // Without either power, nothing is updated and no message is shown.
                    return;
                }
            }
        }
        //写入数据库
        SqlConnection myConnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myConnection.Open();
        int iResult = 0;
        try
        {
            SqlCommand myCommand = new SqlCommand(SQLString, myConnection);
            // All six parameters are added whichever statement was chosen; the SQL text names only
            // the ones it updates.
            myCommand.Parameters.AddWithValue("@reply", replyMessage);
            myCommand.Parameters.AddWithValue("@noteCheck", checkMessage);
            myCommand.Parameters.AddWithValue("@whore", whore);
            // Times are stored as text in the server's default format.
            myCommand.Parameters.AddWithValue("@retime", System.DateTime.Now.ToString());
            myCommand.Parameters.AddWithValue("@checkTime", System.DateTime.Now.ToString());
            myCommand.Parameters.AddWithValue("@id", Notepaperid);
            iResult = myCommand.ExecuteNonQuery();
            myConnection.Close();
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('批复失败，请重试或联系管理员！')</script>");
        }
        // Success means exactly one row changed; a missing id or an exception leaves iResult at 0
        // and leads to the failure alert.
        if (iResult == 1)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('批复成功！')</script>");
            // Binding again shows the saved text and runs powerDo once more.
            BindDetails();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('批复失败，请重试或联系管理员！')</script>");
        }
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("alldiary.aspx");
    }
}
