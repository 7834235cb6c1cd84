/*
 * Shows one draft mail, chosen by the sid query value, only to its sender. It fills public fields
 * that the page markup reads: subject, sender, date, status, body, recipient names and attachment
 * links. Page_Load works in order: load the draft, check ownership, resolve the Meetname list into
 * names, then list the files in the attachment folder. The send button passes the same sid on to
 * SendPost.aspx.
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
using System.IO;


public class UserWork_MailReadC : System.Web.UI.Page
{
    public string Meetname; //会议室
    public string username;//来自

    public string title; //主题

    public string sendname;//发送人
    public string pubdate;//时间
    public string type; //状态
    public string att; //附件
    public string attShow; //附件链接地址
    public string Contents;//邮件内容

    public string nameList; //接受人
    protected Button btnSend;
    protected HtmlForm form1;



    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        string name = Session["username"].ToString().ToLower();
        string sid = Request.QueryString["sid"].ToString();
        Sqlselete isqlse = new Sqlselete();
        #region
        DataSet ds = isqlse.selectDraftMailWithSid(sid);
        // If several rows come back, each one overwrites the fields, so the last row wins. With no
        // rows, sendname stays null.
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            Meetname = ds.Tables[0].Rows[i]["Meetname"].ToString();
            title = ds.Tables[0].Rows[i]["title"].ToString();
            sendname = ds.Tables[0].Rows[i]["username"].ToString();
            pubdate = ds.Tables[0].Rows[i]["adddate"].ToString();
            type = ds.Tables[0].Rows[i]["type"].ToString();
            att = ds.Tables[0].Rows[i]["Appurtenance"].ToString();
            Contents = ds.Tables[0].Rows[i]["Content"].ToString();

        }
        

        #endregion
        // A missing draft, or one sent by another user, is redirected away. Response.Redirect ends
        // the response, so the code below runs only for the sender.
        if (sendname == null || sendname.ToLower() != name)
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        // Example: "a;b;" has its trailing separator trimmed to give "a;b", and the remaining
        // separator is replaced to give "a','b".
        Meetname = Meetname.TrimEnd(';').Replace(";", "','");
        DataSet datase3 = isqlse.selectMeetName(Meetname);
        for (int n = 0; n < datase3.Tables[0].Rows.Count; n++)
        {
            // nameList starts as null, which concatenation treats as empty, so the result is each
            // Name followed by a semicolon, e.g. "A;B;".
            nameList = nameList + datase3.Tables[0].Rows[n]["Name"].ToString() + ";";

        }
        //添加附件代码
        if (Directory.Exists(Server.MapPath("~/upfiles/mailFiles/" + name + "\\" + att + "")))
        {
            // The folder sits under the viewer's own lowercased name, which equals the sender
            // after the check above. Each file becomes one link that opens in a new window.
            string[] filearr = Directory.GetFiles(Server.MapPath("~/upfiles/mailFiles/" + name + "\\" + att + ""));
            for (int j = 0; j < filearr.Length; j++)
            {
                attShow = attShow + "<a href=\"../upfiles/mailFiles/" + name + "/" + att + "\\" + Path.GetFileName(filearr[j]) + "\" target=\"_blank\">" + Path.GetFileName(filearr[j]) + "</a></br>";
            }

        }
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        Response.Redirect("SendPost.aspx?sid=" + Request.QueryString["sid"].ToString() + "&mt=21");
    }
}
