/*
 * Builds the home dashboard for a logged-in user by filling public string fields with HTML
 * fragments for notices, news, mail and workflow items, plus a data-bound plan list. Page_Load
 * runs the binders once, on the first load. BindPara must run first because it sets the newsRo and
 * ntsRo flags that bind2 and Bind3 read to decide whether to wrap their lists in a scrolling
 * marquee. Each binder opens its own connection from the Connection app setting, runs its query,
 * and closes the connection.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.SessionState;
public partial class Main : System.Web.UI.Page
{
    /// <summary>
    /// These fields hold the HTML fragments and flags filled during Page_Load; each starts empty,
    /// so a binder that finds no rows leaves an empty string.
    /// </summary>
    public string noticeContent = "";
    public string newsContent="";
    public string emailContent = "";
    public string flowContent = "";
    public string newsRo = "";
    public string ntsRo = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Returning here skips all binding, so the content fields stay empty and only the
            // login script is sent.
            return;
        }
        if (!IsPostBack)
        {
            BindPara();
            bind2();
            Bind1();
            Bind3();
            Bind4();
            BindFlow();

        }
    }

    protected void BindPara()
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);  //实例化一个类
        conn.Open();
        String username = Session["username"].ToString();

        String eCondition = "select * from para";       
        SqlDataAdapter myCommand = new SqlDataAdapter(eCondition, conn);

        DataSet ds = new DataSet();
        myCommand.Fill(ds);

        // Only the first row of para is read, and only when both flag columns exist; otherwise
        // both flags stay empty and no marquee is used.
        if (ds.Tables.Count != 0)
        {
            if (ds.Tables[0].Columns.Contains("newsRo") && ds.Tables[0].Columns.Contains("ntsRo"))
            {
                newsRo = ds.Tables[0].Rows[0]["newsRo"].ToString();
                ntsRo = ds.Tables[0].Rows[0]["ntsRo"].ToString();

            }
        }
        conn.Close();

    }
   public void Bind1()
    {

        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();

        String username = Session["username"].ToString();
        String eCondition = "select top 7 title,sid ,pubdate,status from Email where Meetname=@username order by sid desc ";
        SqlDataAdapter myCommand = new SqlDataAdapter(eCondition, conn);
        myCommand.SelectCommand.Parameters.AddWithValue("@username", username);

        DataSet ds = new DataSet();
        myCommand.Fill(ds);

        if (ds.Tables.Count != 0)
        {
            // Each of up to seven mails becomes a link to MailRead.aspx by sid, showing the
            // HTML-encoded title and the publish date, plus a new icon when the mail is unread.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                emailContent = emailContent + "<a href='..\\UserWork\\MailRead.aspx?sid=" + ds.Tables[0].Rows[i]["sid"].ToString() + "'><li>" + HttpUtility.HtmlEncode(Convert.ToString(ds.Tables[0].Rows[i]["title"])) + "</a>";
                emailContent = emailContent + " &nbsp " + ds.Tables[0].Rows[i]["pubdate"].ToString();
                // Trim lets a padded status column still match the unread text.
                if (ds.Tables[0].Rows[i]["status"].ToString().Trim() == "未读")
                {
                    emailContent = emailContent + " &nbsp <img src='../Images/icon/new.gif' />";
                }
                emailContent += "<br />";
            }

        }

        conn.Close();
    }



    //通过用户名获取名称
    public string SelectName()
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();

        String eCondition = "select Name from Employee where username=@username";         //不同SQL语句
        SqlCommand myCommand2 = new SqlCommand(eCondition, conn);
        myCommand2.Parameters.AddWithValue("@username", Session["UserName"].ToString());
        SqlDataReader dr = myCommand2.ExecuteReader();
        dr.Read();
        // Returns the first column of the first row, which is the Name of the Employee whose
        // username equals the session's UserName.
        String name = dr.GetValue(0).ToString();
        conn.Close();

        return name;

    }

    //通过用户名称获取用户账号
    public int SelectTeacherID(String UserName)
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();

        String eCondition = "select id from UserInfo where UserName=@UserName";         //不同SQL语句
        SqlCommand myCommand2 = new SqlCommand(eCondition, conn);
        myCommand2.Parameters.AddWithValue("@UserName", (object)UserName ?? DBNull.Value);
        SqlDataReader dr = myCommand2.ExecuteReader();
        dr.Read();
        // The id passes through ToString and then Convert.ToInt32, so any integer column type
        // converts.
        int id = Convert.ToInt32(dr["id"].ToString());
        conn.Close();

        return id;

    }


    public void bind2()
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
       
        String eCondition = "select top 10 * from notice order by id desc";
        DataSet ds = new DataSet();


        SqlDataAdapter myCommand = new SqlDataAdapter(eCondition, conn);
        myCommand.Fill(ds);
        if (ds.Tables.Count != 0)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                noticeContent = noticeContent + "<a href='../notice/viewnotice.aspx?noticeID=" + ds.Tables[0].Rows[i]["id"].ToString() + "'><li>" + HttpUtility.HtmlEncode(Convert.ToString(ds.Tables[0].Rows[i]["title"])) + "</a>";
                noticeContent = noticeContent + " &nbsp " + ds.Tables[0].Rows[i]["addtime"].ToString();
                // A notice counts as new when it was added within the last two days: a notice
                // added 30 hours ago is later than now minus 48 hours, so it gets the icon.
                if (Convert.ToDateTime(ds.Tables[0].Rows[i]["addtime"]) > DateTime.Now.AddDays(-2))
                {
                    noticeContent = noticeContent + "&nbsp<img src='../Images/icon/new.gif' />";
                }
                noticeContent += "<br />";
            }
            // Only the value "1" turns on scrolling; the whole list is then wrapped in a marquee
            // that pauses while the mouse is over it.
            if (ntsRo == "1")
            {
                noticeContent = "<marquee scrollamount=1 direction=up onmouseover='this.stop();' onmouseout='this.start()'>" + noticeContent + "</marquee>";
            }
        }
        conn.Close();
    }

    public void Bind3()
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        String eCondition = "select top 10 * from News order by NewsID desc";

        SqlDataAdapter myCommand = new SqlDataAdapter(eCondition, conn);

        DataSet ds = new DataSet();
        myCommand.Fill(ds);

        if (ds.Tables.Count != 0)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Each news row links to NewsView.aspx by newsid; the title is HTML-encoded, while
                // the id and date are inserted as they are.
                newsContent = newsContent + "<a href='..\\UserWork\\NewsView.aspx?id=" + ds.Tables[0].Rows[i]["newsid"].ToString() + "'><li>" + HttpUtility.HtmlEncode(Convert.ToString(ds.Tables[0].Rows[i]["title"])) + "</a>";
                newsContent = newsContent + " &nbsp " + ds.Tables[0].Rows[i]["pubdate"].ToString();
                if (Convert.ToDateTime(ds.Tables[0].Rows[i]["pubdate"]) > DateTime.Now.AddDays(-2))
                {
                    newsContent = newsContent + "&nbsp<img src='../Images/icon/new.gif' />";
                }
                newsContent += "<br />";
            }

            // Uses the same scrolling rule as notices, driven by the newsRo flag.
            if (newsRo == "1")
            {
                newsContent = "<marquee scrollamount=1 direction=up onmouseover='this.stop();' onmouseout='this.start()'>" + newsContent + "</marquee>";
            }
        }
        conn.Close();
    }
    public void Bind4()
    {
            SqlConnection conn=new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            conn.Open();

            String eCondition = "select top 6 *  from [Plan] where username=@username order by planid desc";


            SqlDataAdapter myCommand=new SqlDataAdapter(eCondition,conn);
            myCommand.SelectCommand.Parameters.AddWithValue("@username", Session["UserName"].ToString());

            DataSet ds=new DataSet();
            myCommand.Fill(ds);
             if(ds.Tables.Count!=0)
             {
                 // DataList4 is bound to the whole DataSet, so its template draws from the first
                 // table: up to six of the user's plans, newest planid first.
                 this.DataList4.DataSource=ds;
                 this.DataList4.DataBind();

             }
         conn.Close(); 
     }

    public void BindFlow()
    {

        String userName = Session["username"].ToString();

        Sqlselete Obj = new Sqlselete();

        /////////////////////////////////////  绑定流程  /////////////////////////////////
        DataSet authFlowDs = Obj.selectPeopleAuthoringFlowDetials(userName);
        if (authFlowDs.Tables.Count != 0)
        {
            int length = authFlowDs.Tables[0].Rows.Count;
            // At most five workflow items are shown: with eight rows, length is cut to 5 and rows
            // 0 to 4 are rendered.
            if (length > 5)
            {
                length = 5;
            }
            for (int i = 0; i < length; i++)
            {
                flowContent = flowContent + "<a href='..\\Flow\\flowauthor.aspx?flowid=" + authFlowDs.Tables[0].Rows[i]["flowid"].ToString() + "'><li>" + HttpUtility.HtmlEncode(Convert.ToString(authFlowDs.Tables[0].Rows[i]["FlowTitle"])) + "</a>";
                // Status "0" adds the forward icon and "2" adds the returned icon; any other
                // status gets no icon.
                if (authFlowDs.Tables[0].Rows[i]["status"].ToString().Trim() == "0")
                {
                    flowContent += "&nbsp<img src='../Images/flow/flowgo.gif' />";
                }
                else if (authFlowDs.Tables[0].Rows[i]["status"].ToString().Trim() == "2")
                {
                    flowContent += "&nbsp<img src='../Images/flow/flowback.gif' />";
                }
                flowContent += "<br />";
            }
        } 
    }
} 
