/*
 * Attendance page for the signed-in user: it writes clock-in and clock-out rows to table [Check]
 * and lists that user's history in GridView1. Clock-in takes two steps. btnCheckAttendance_Click
 * shows MySpan only when the newest shang=1 row is not dated today, and Button1_Click then reads
 * the user's schedule through checktimerelation and Checktime and inserts a row marked on time or
 * late. Clock-out mirrors this: Button3_Click shows MySpan1 only after today's clock-in and before
 * today's clock-out, and Button4_Click compares the current time with xiaTime and updates the row
 * whose CheckDate string is today. The Excel export renders the whole unpaged grid straight into
 * the response.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;

public partial class UserWork_Check : System.Web.UI.Page
{
    /// <summary>
    /// Response.End stops the request when no user is in session, so the code below never runs
    /// without a UserName. The confirm prompts are added on every request, and the grid is bound
    /// only on the first load; later postbacks rely on view state or on handlers that call Bind.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        // Both panels are hidden on every request, so a panel shown by one postback stays visible
        // only on that response unless a handler shows it again.
        MySpan.Visible = false;
        MySpan1.Visible = false;

        Button1.Attributes.Add("onclick", "javascript:return confirm('确认考勤?')");
        Button4.Attributes.Add("onclick", "javascript:return confirm('确认考勤?')");
        if (!IsPostBack)
        {
            Bind();
        }

    }
    protected void btnCheckAttendance_Click(object sender, EventArgs e)
    {
        string UserName = Session["UserName"].ToString();// 获取UserName
        int shang = 1;

        string strCon = ConfigurationManager.AppSettings["Connection"];
        SqlConnection scon = new SqlConnection(strCon);
        scon.Open();

        string currentdate, sql;
        DateTime a = DateTime.Now;
        currentdate = a.ToLongDateString();
        // shang is fixed at 1, so only clock-in rows match, and the descending OndutyId order
        // makes the first row read the newest one.
        sql = "select * from [Check] where UserName=@UserName and shang=" + shang + " order by OndutyId desc";

        SqlCommand scom = new SqlCommand(sql, scon);
        scom.Parameters.AddWithValue("@UserName", UserName);
        SqlDataReader dr = scom.ExecuteReader();

        if (dr.Read())
        {

            // Converting to a date and back to a long date string drops the time of day and uses
            // the same format as currentdate. For example, a row from today at 08:55 checked at
            // 17:00 gives two equal strings.
            string t = Convert.ToDateTime(dr["Checkdate"]).ToLongDateString();
           
            // A clock-in already exists for today, so the panel stays hidden.
            if (t == currentdate)
            {
                Response.Write("<script>alert('你已完成上班考勤！')</script>");
                MySpan1.Visible = false;
            }
            else
            {
                MySpan1.Visible = false;
                MySpan.Visible = true;

            }
        }
        else
        {
            // No clock-in row exists at all, so the user gets the clock-in panel.
            MySpan1.Visible = false;
            MySpan.Visible = true;

        }
        scon.Close();
    }

    /// <summary>
    /// Loads every [Check] row of the session user, newest ondutytime first, into GridView1.
    /// Handlers call it after each insert, update, page change and export toggle so the grid shows
    /// current data.
    /// </summary>
    public void Bind()
    {
        string UserName = Session["username"].ToString();// 获取UserName
        string strCon = ConfigurationManager.AppSettings["Connection"];
        SqlConnection scon = new SqlConnection(strCon);
        scon.Open();

        string sql = "select * from  [Check] where userName=@userName order by ondutytime desc";
        SqlDataAdapter sda = new SqlDataAdapter(sql, scon);
        sda.SelectCommand.Parameters.AddWithValue("@userName", UserName);
        DataSet ds = new DataSet();
        sda.Fill(ds);
        GridView1.DataSource = ds;
        GridView1.DataBind();
        scon.Close();
    }


    protected void btnCheckAttendance_Disposed(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // 1_在数据库里添加一条上班考勤记录
        string UserName = Session["UserName"].ToString();// 获取UserName
        //数据库连接
        string strCon = ConfigurationManager.AppSettings["Connection"];
        SqlConnection scon = new SqlConnection(strCon);
        scon.Open();
        //查看 Checktime table里 Username是否绑定考勤时间
        // 如果没有查到 说明没有绑定考勤时间
        string qukao = "select * from Checktime where chktimeid in (select chktimeid from checktimerelation where username=@username) ";

        SqlCommand scomqukao = new SqlCommand(qukao, scon);
        scomqukao.Parameters.AddWithValue("@username", UserName);
        SqlDataReader drqukao = scomqukao.ExecuteReader();

        // With no schedule rows the user cannot clock in. The connection is closed before the
        // early return.
        if (!drqukao.HasRows)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('尚未设置考勤时间，无法考勤，请联系考勤负责人！')</script>");
            scon.Close();
            return;
        }

        drqukao.Read();
        // Only the time-of-day part of ShangTime is compared. With ShangTime 09:00, a click at
        // 08:45 takes the on-time branch; a click at 09:00 or later is recorded as late.
        DateTime shangtime = Convert.ToDateTime(drqukao["ShangTime"].ToString());

        DateTime dtnow = DateTime.Now;
        TimeSpan tshangtime = shangtime.TimeOfDay;
        TimeSpan now = dtnow.TimeOfDay;
        // This connection is closed before the insert, which opens its own connection.
        scon.Close();

        if (tshangtime > now)//正常上班考勤

        {
            int shang = 1, xia = 0;
            DateTime a = DateTime.Now;
            // CheckDate is stored as this formatted string. Button4_Click finds today's row by
            // building the same string, so both formats must stay identical.
            string checkdate = a.ToString("yyyy年MM月dd日");
            string ondutystate = "考勤成功";
            string type = "正常";
            string whys = TextBox1.Text;
            string sql;
            string strCon2 = ConfigurationManager.AppSettings["Connection"];
            SqlConnection scon2 = new SqlConnection(strCon2);

            scon2.Open();
            Response.Write("<script>alert('考勤成功！')</script>");
            
            // shang=1, xia=0 marks a clock-in without a clock-out. The off-duty columns stay null
            // until Button4_Click fills them.
            sql = "insert into  [Check] (ondutytime,offdutytime,type,checkdate,username,ondutystate,offdutystate,ondutywhys,offwhys,shang,xia) " + "values(@ondutytime,null,@type,@checkdate,@username,@ondutystate,null,@ondutywhys,null," + shang + "," + xia + ")"; //插入数据库
            SqlCommand scom = new SqlCommand(sql, scon2);
            // ondutytime is saved as DateTime.ToString text in the server culture. Bind sorts by
            // this column.
            scom.Parameters.AddWithValue("@ondutytime", dtnow.ToString());
            scom.Parameters.AddWithValue("@type", type);
            scom.Parameters.AddWithValue("@checkdate", checkdate);
            scom.Parameters.AddWithValue("@username", UserName);
            scom.Parameters.AddWithValue("@ondutystate", ondutystate);
            scom.Parameters.AddWithValue("@ondutywhys", whys);
            scom.ExecuteNonQuery();
            Bind();
            scon2.Close();
            
        }

        else //迟到
        {
            // The late branch writes the same row as the on-time branch, except that ondutystate
            // holds the late value; type keeps the same value.
            int shang = 1, xia = 0;
            DateTime dtCheck = DateTime.Now;
            string checkdate = dtCheck.ToString("yyyy年MM月dd日");
            string ondutystate = "迟到";
            string type = "正常";
            string whys = TextBox1.Text;
            string sql;
            string strCon2 = ConfigurationManager.AppSettings["Connection"];
            SqlConnection scon2 = new SqlConnection(strCon2);
            scon2.Open();
            DateTime currentdate = DateTime.Now;
            sql = "insert into [Check]  (ondutytime,offdutytime,type,checkdate,username,ondutystate,offdutystate,ondutywhys,offwhys,shang,xia) " + "values(@ondutytime,null,@type,@checkdate,@username,@ondutystate,null,@ondutywhys,null," + shang + "," + xia + ")"; //插入数据库
            SqlCommand scom = new SqlCommand(sql, scon2);
            scom.Parameters.AddWithValue("@ondutytime", currentdate.ToString());
            scom.Parameters.AddWithValue("@type", type);
            scom.Parameters.AddWithValue("@checkdate", checkdate);
            scom.Parameters.AddWithValue("@username", UserName);
            scom.Parameters.AddWithValue("@ondutystate", ondutystate);
            scom.Parameters.AddWithValue("@ondutywhys", whys);
            scom.ExecuteNonQuery();

            scon2.Close();

            Bind();
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        MySpan.Visible = false;
    }
    /// <summary>
    /// Gate before clock-out. MySpan1 is shown only when today's clock-in exists and no clock-out
    /// has been recorded for today.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        int shang = 1;
        //查询数据库，验证该用户是否上班签到
        string strCon1 = ConfigurationManager.AppSettings["Connection"];
        SqlConnection scon1 = new SqlConnection(strCon1);
        scon1.Open();
        string currentdate, sql;
        DateTime a = DateTime.Now;
        currentdate = a.ToLongDateString();
        // This is the same newest clock-in lookup as in btnCheckAttendance_Click.
        sql = "select * from [Check] where UserName=@UserName and shang=" + shang + " order by OndutyId desc";
      
        SqlCommand scom = new SqlCommand(sql, scon1);
        scom.Parameters.AddWithValue("@UserName", Session["UserName"].ToString());
        SqlDataReader dr = scom.ExecuteReader();
        if (dr.Read())//查到的话 说明上班已考勤  否则提示你没考勤
        {
            DateTime t = Convert.ToDateTime(dr["Checkdate"]);
            string t1 = t.ToLongDateString();
            if (t1 == currentdate)
            {
                int xia = 1;
                //查询数据库，验证该用户是否下班签到
                string strCon2 = ConfigurationManager.AppSettings["Connection"];
                SqlConnection scon2 = new SqlConnection(strCon2);
                scon2.Open();

                string currentdate2, sql2;
                DateTime b = DateTime.Now;
                currentdate2 = b.ToLongDateString();
                // xia=1 rows are the ones that Button4_Click has already updated with a clock-out.
                sql2 = "select * from [Check] where UserName=@UserName and xia=" + xia + " order by OndutyId desc";
                SqlCommand scom2 = new SqlCommand(sql2, scon2);
                scom2.Parameters.AddWithValue("@UserName", Session["UserName"].ToString());
                SqlDataReader dr2 = scom2.ExecuteReader();
                if (dr2.Read())//查到的话 说明下班已考勤  否则显示
                {
                    string t2 = Convert.ToDateTime(dr2["Checkdate"]).ToLongDateString();
                    // Today's clock-out is already recorded, so no panel is shown.
                    if (t2 == currentdate2)
                    {
                        Response.Write("<script>alert('你已完成下班考勤！')</script>");
                        MySpan.Visible = false;
                    }
                    else
                    {
                        MySpan.Visible = false;
                        MySpan1.Visible = true;
                    }
                }
                else
                {
                    MySpan.Visible = false;
                    MySpan1.Visible = true;
                }
                scon2.Close();
            }
            else
            {
                // The newest clock-in belongs to an earlier day, so the clock-out is refused.
                Response.Write("<script>alert('对不起,你上班还未考勤！')</script>");
            }
        }
        else//没查到的话 说明你上班还没考勤 继续弹出
        {
            Response.Write("<script>alert('对不起,你上班还未考勤！')</script>");
        }
        scon1.Close();

    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        // These starting values are overwritten with 1 and 1 before either update runs.
        int shang = 1, xia = 0;

        string strCon = ConfigurationManager.AppSettings["Connection"];
        SqlConnection scon = new SqlConnection(strCon);
        scon.Open();

        // This is the same schedule lookup as in Button1_Click; without a schedule the clock-out
        // is refused.
        string sql = "select * from Checktime where chktimeid in (select chktimeid from checktimerelation where username=@username ) ";

        SqlCommand scom = new SqlCommand(sql, scon);
        scom.Parameters.AddWithValue("@username", Session["username"].ToString());
        SqlDataReader dr = scom.ExecuteReader();
        if (!dr.HasRows)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('尚未设置考勤时间，无法考勤，请联系考勤负责人！')</script>");
            scon.Close();
            return;
        }
        dr.Read();
        DateTime xiatime = Convert.ToDateTime(dr["xiaTime"].ToString());
        DateTime dtnow = DateTime.Now;
        // The round trip through a string drops fractions of a second before the time-of-day
        // comparison.
        DateTime now = Convert.ToDateTime(dtnow.ToString());
        TimeSpan txiatime = xiatime.TimeOfDay;
        TimeSpan tnow = now.TimeOfDay;
        scon.Close();
        // With xiaTime 18:00, a click at 17:30 is recorded as leaving early; a click at 18:00 or
        // later is a normal clock-out.
        if (txiatime > tnow)//早退
        {
            DateTime currenttime = DateTime.Now;
            string checkdate = DateTime.Now.ToString("yyyy年MM月dd日");
            string offstate = "早退";
            string whys = TextBox2.Text.Trim();
            shang = 1;
            xia = 1;
            string strCon1 = ConfigurationManager.AppSettings["Connection"];
            SqlConnection scon1 = new SqlConnection(strCon1);
            scon1.Open();

            // The update matches on username and today's CheckDate string. If there is no clock-in
            // row for today, no row changes; if there are several, all of them get the clock-out.
            string sql1 = "update [Check] set offdutyTime=@offdutyTime,offdutystate=@offdutystate,offwhys=@offwhys,shang=" + shang + ",xia=" + xia + " where username=@username and CheckDate=@CheckDate";

            SqlCommand scom1 = new SqlCommand(sql1, scon1);
            scom1.Parameters.AddWithValue("@offdutyTime", currenttime.ToString());
            scom1.Parameters.AddWithValue("@offdutystate", offstate);
            scom1.Parameters.AddWithValue("@offwhys", whys);
            scom1.Parameters.AddWithValue("@username", Session["UserName"].ToString());
            scom1.Parameters.AddWithValue("@CheckDate", checkdate);
            scom1.ExecuteNonQuery();

            scon1.Close();

            Bind();
        }
        else//正常下班考勤
        {
            DateTime currenttime = DateTime.Now;
            string checkdate = DateTime.Now.ToString("yyyy年MM月dd日");
            string offstate = "成功考勤";
            string whys = TextBox2.Text.Trim();
            shang = 1;
            xia = 1;
            string strCon1 = ConfigurationManager.AppSettings["Connection"];
            SqlConnection scon1 = new SqlConnection(strCon1);
            scon1.Open();

            string sql1 = "update [Check] set offdutyTime=@offdutyTime,offdutystate=@offdutystate,offwhys=@offwhys,shang=" + shang + ",xia=" + xia + " where username=@username and CheckDate=@CheckDate";

            SqlCommand scom1 = new SqlCommand(sql1, scon1);
            scom1.Parameters.AddWithValue("@offdutyTime", currenttime.ToString());
            scom1.Parameters.AddWithValue("@offdutystate", offstate);
            scom1.Parameters.AddWithValue("@offwhys", whys);
            scom1.Parameters.AddWithValue("@username", Session["UserName"].ToString());
            scom1.Parameters.AddWithValue("@CheckDate", checkdate);
            scom1.ExecuteNonQuery();

            scon1.Close();

            Bind();
        }
    }
    protected void Button5_Click(object sender, EventArgs e)
    {
        MySpan.Visible = false;
    }
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// The data source is not kept across postbacks, so the grid must be rebound after the page
    /// index changes.
    /// </summary>
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView1.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void btnExcel_Click(object sender, EventArgs e)
    {
        toExcelClk();
    }

    /// <summary>
    /// An empty override keeps ASP.NET from throwing when ToExcel calls RenderControl on GridView1
    /// outside the page's form rendering.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
    /// <summary>
    /// Sends the control's rendered HTML as an .xls attachment in place of the page. Response.End
    /// ends the request, so no page markup follows the table.
    /// </summary>
    public void ToExcel(Control ctl, string FileName)
    {
        System.Web.HttpContext.Current.Response.Charset = "gb2312";
        Response.ContentEncoding = System.Text.Encoding.UTF8; 
        Response.Write("<meta http-equiv=Content-Type content=text/html;charset=UTF-8>");
        System.Web.HttpContext.Current.Response.ContentType = "application/ms-excel";
        System.Web.HttpContext.Current.Response.AppendHeader("Content-Disposition",
         "attachment;filename=" + FileName + ".xls");

        ctl.Page.EnableViewState = false;
        System.IO.StringWriter tw = new System.IO.StringWriter();
        System.Web.UI.HtmlTextWriter hw = new System.Web.UI.HtmlTextWriter(tw);
        ctl.RenderControl(hw);
        System.Web.HttpContext.Current.Response.Write(tw.ToString());
        System.Web.HttpContext.Current.Response.End();

    }
    /// <summary>
    /// Turns paging off and rebinds so every row, not only the current page, is rendered for the
    /// export.
    /// </summary>
    private void toExcelClk()
    {
        //取消分页后输入客户端
        GridView1.AllowPaging = false;
        Bind();
        ToExcel(GridView1, "myAttendenceInfo");

        //做完处理后恢复DataGrid的分页功能
        GridView1.AllowPaging = true;
        Bind();
    }
}
