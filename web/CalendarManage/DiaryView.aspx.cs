using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;

public partial class CalendarManage_DiaryView : System.Web.UI.Page
{
    public string title = "";
    public string addtime = "";
    public string message = "";
    public string whichday = "";
    public string whoRe = "";
    public string reTime = "";
    public string reply = "";
    public string whoCheck = "";
    public string checkTime = "";
    public string noteCheck = "";
    public string attBag = "";
    public string att = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // A missing id makes ToString throw, because QueryString returns null.
        string id = Request.QueryString["id"].ToString();
        string command = "select * from Notepaper where id=@id";
        string username = "";
        SqlCommand cmd = new SqlCommand(command, con);
        cmd.Parameters.AddWithValue("@id", id);
        SqlDataReader dr = cmd.ExecuteReader();
        // When no row matches, username stays empty, so the owner check below redirects any
        // logged-in user.
        if (dr.Read())
        {
            title = Convert.ToString(dr["Title"]);
            addtime = Convert.ToString(dr["Addtime"]);
            message = Convert.ToString(dr["message"]);
            whichday = Convert.ToDateTime(dr["WhichDay"]).ToShortDateString();
            whoRe = Convert.ToString(dr["WhoRe"]);
            reTime = Convert.ToString(dr["ReTime"]);
            reply = Convert.ToString(dr["Reply"]);
            whoCheck = Convert.ToString(dr["whoCheck"]);
            checkTime = Convert.ToString(dr["checkTime"]);
            // Convert.ToString turns a DBNull checkTime into "", so the date is only reformatted
            // when a value exists; Convert.ToDateTime would fail on DBNull.
            if (checkTime != "")
            {
                checkTime = Convert.ToDateTime(dr["checkTime"]).ToShortDateString();
            }
            noteCheck = Convert.ToString(dr["noteCheck"]);
            attBag = Convert.ToString(dr["file"]);
            // Both sides of the owner check are lower-cased, so the comparison ignores case.
            username = Convert.ToString(dr["username"]).ToLower();
        }
        con.Close();
        if (username != Session["UserName"].ToString().ToLower())
        {
            // Redirect ends the response, so other users never reach the attachment listing.
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        // For example, owner "li" with file column "b1" gives the folder upfiles\diaryFiles\li\b1.
        if (Directory.Exists(Server.MapPath("..\\upfiles\\diaryFiles\\" + username + "\\" + attBag)))
        {
            string[] AttFile = Directory.GetFiles(Server.MapPath("..\\upfiles\\diaryFiles\\" + username + "\\" + attBag));
            for (int i = 0; i < AttFile.Length; i++)
            {
                // The text after the last separator is HTML-encoded for the visible name and
                // URL-escaped for the link, so "a b.doc" shows as is and links as "a%20b.doc".
                if(AttFile[i]!="")
                att=att + HttpUtility.HtmlEncode(AttFile[i].Substring(AttFile[i].LastIndexOf(Path.DirectorySeparatorChar)+1,AttFile[i].Length-AttFile[i].LastIndexOf(Path.DirectorySeparatorChar)-1))
                    +" <a href=\"\\upfiles\\diaryFiles\\"+
                    username+"\\"+attBag+"\\"+Uri.EscapeDataString(AttFile[i].Substring(AttFile[i].LastIndexOf(Path.DirectorySeparatorChar)+1,AttFile[i].Length-AttFile[i].LastIndexOf(Path.DirectorySeparatorChar)-1))+"\" >下载</a> <br/>";
            }
        }
    }
}
