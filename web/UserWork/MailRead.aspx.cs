/*
 * Shows one received mail, chosen by the sid query value, and only to its recipient. Page_Load
 * loads the mail through Sqlselete.selectMailDetailWithSid into public fields that the page markup
 * reads. It redirects to the reminder page when the stored Meetname differs from the session user.
 * It then builds attShow as links to the files in the attachment folder. The reply and forward
 * buttons send the user to SendPost.aspx with the sid and mt=31.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

public partial class UserWork_MailRead : System.Web.UI.Page
{
    /// <summary>
    /// HTML for the attachment links, one anchor per file, built at the end of Page_Load.
    /// </summary>
    public string attShow;
    public string title;
    public string sendname;
    /// <summary>
    /// The display name from the mail's name column, carried to the reply page as the n parameter.
    /// </summary>
    private string sendnameReply = "";
    public string pubdate;
    public string type;
    public string att;
    public string Contents;
    private string meetName = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        string userName = Session["UserName"].ToString().ToLower();
        string sid = Request.QueryString["sid"].ToString();
        Sqlselete name1 = new Sqlselete();   //使用SQL语句实例化类
        DataSet mailDetail = name1.selectMailDetailWithSid(sid);//调用类里的函数赋值给DataSet

        // If several rows come back, the last row's values are kept. With no rows, meetName stays
        // empty and the check below redirects.
        for (int ik = 0; ik < mailDetail.Tables[0].Rows.Count; ik++)
        {
            title = mailDetail.Tables[0].Rows[ik]["title"].ToString();
            sendname = mailDetail.Tables[0].Rows[ik]["sendname"].ToString();
            sendnameReply = mailDetail.Tables[0].Rows[ik]["name"].ToString();
            meetName = mailDetail.Tables[0].Rows[ik]["Meetname"].ToString().ToLower();
            pubdate = mailDetail.Tables[0].Rows[ik]["pubdate"].ToString();
            type = mailDetail.Tables[0].Rows[ik]["type"].ToString();
            att = mailDetail.Tables[0].Rows[ik]["Appurtenance"].ToString();
            Contents = mailDetail.Tables[0].Rows[ik]["Content"].ToString();

        }
        // Both sides are lower-cased, so the ownership check ignores case.
        if (meetName != userName)
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        // Attachments are stored under the recipient's lower-cased name plus the mail's
        // Appurtenance folder.
        if (Directory.Exists(Server.MapPath("~/upfiles/mailFiles/" + meetName + "\\" + att)))
        {
            string[] filenames = Directory.GetFiles(Server.MapPath("~/upfiles/mailFiles/" + meetName + "\\" + att));
            for (int i = 0; i < filenames.Length; i++)
            {
                attShow += "<a href=\"../upfiles/" + "mailFiles/" + meetName + "/" + att + "\\" + Path.GetFileName(filenames[i]) + "\" target=\"_blank\">" + Path.GetFileName(filenames[i]) + "</a></br>";
            }
        }

    }
    protected void btnReply_Click(object sender, EventArgs e)
    {
        // URL-encoding keeps names with spaces, ampersands or non-ASCII characters intact in the
        // query string.
        sendname = HttpUtility.UrlEncode(sendname);
        sendnameReply = HttpUtility.UrlEncode(sendnameReply);
        string sid = Request.QueryString["sid"].ToString();
        // The semicolon sits inside the un value, so SendPost receives the sender name ending in
        // ";". This is the same semicolon-terminated form as the recipient list that MailReadF
        // reads from Meetname.
        Response.Redirect("SendPost.aspx?un=" + sendname + ";&n=" + sendnameReply + "&sid=" + sid + "&mt=31");

    }
    protected void btnToOther_Click(object sender, EventArgs e)
    {
        string sid = Request.QueryString["sid"].ToString();
        // Forwarding passes only the mail id, so no recipient is filled in.
        Response.Redirect("SendPost.aspx?sid=" + sid + "&mt=31");

    }
}
