/*
 * Shows one sent mail, chosen by sid, to its sender, with the recipients' display names and the
 * attachment links. Page_Load loads the mail and redirects unless sendname equals the session
 * user. It then turns the semicolon-separated Meetname into a quoted list for
 * Sqlselete.selectMeetName and joins the returned Name values. The public fields at the end are
 * read by the page markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class UserWork_MailReadF : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if ((Session["UserName"] == null))
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // return skips the rest of Page_Load, but the page itself still renders with empty
            // fields; the script performs the redirect.
            return;
        }
        string username = Session["username"].ToString().ToLower();
        string sid = Request.QueryString["sid"].ToString();
        Sqlselete Dsql = new Sqlselete();
        DataSet mymeeting = Dsql.selectSendMailWithSid(sid);
        for (int j = 0; j < mymeeting.Tables[0].Rows.Count; j++)
        {
            Meetname = mymeeting.Tables[0].Rows[j]["Meetname"].ToString();
            title = mymeeting.Tables[0].Rows[j]["title"].ToString();
            sendname = mymeeting.Tables[0].Rows[j]["sendname"].ToString();
            pubdate = mymeeting.Tables[0].Rows[j]["pubdate"].ToString();
            type = mymeeting.Tables[0].Rows[j]["type"].ToString();
            att = mymeeting.Tables[0].Rows[j]["Appurtenance"].ToString();
            Contents = mymeeting.Tables[0].Rows[j]["Content"].ToString();
        }
        // This comparison is exact and case-sensitive, unlike the lower-cased check in MailRead.
        if (sendname != Session["UserName"].ToString())
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        
        // 读取收件人姓名
        Meetname = Meetname.Remove(Meetname.Length-1).Replace(";","','");
        DataSet receiveName = Dsql.selectMeetName(Meetname);
        for (int i = 0; i < receiveName.Tables[0].Rows.Count; i++)
        {
            // Every name gets a trailing ";", so the displayed list also ends with one.
            nameList += receiveName.Tables[0].Rows[i]["Name"].ToString() + ";";
        }

        // Attachments are read from the sender's own folder, because the session user is the
        // sender here.
        if (System.IO.Directory.Exists(Server.MapPath("~/upfiles/mailFiles/" + username + @"\" + att)))
        {
            string[] files = System.IO.Directory.GetFiles(this.Server.MapPath("~/upfiles/mailFiles/" + username + @"\" + att));
            for (int i = 0; i < files.Length; i++)
            {
                attShow += @"<a href=""../upfiles/mailFiles/" + username + @"/" + att + @"\" + System.IO.Path.GetFileName(files[i]) + @""" target=""_blank"">" + System.IO.Path.GetFileName(files[i]) + "</a></br>";
            }
        }
    }
    public string nameList = "";
    public string Meetname;
    public string title;
    public string sendname;
    public string pubdate;
    public string type;
    public string att;
    public string attShow;
    public string Contents;
}
