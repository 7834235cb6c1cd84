/*
 * Shows one employee's full record and lets a user with the employee power reset that employee's
 * login password. Page_Load turns away anyone without a session user, and on the first request
 * Bind loads the row named by the Employeeid query value into the public string fields. The reset
 * handler checks the role, writes a new random password through SqlUpdate, shows it in an alert
 * and calls Bind again so the fields are filled after the postback too.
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

public class Info_AllInfo : System.Web.UI.Page
{
    protected Button btnClearPwd;
    protected HtmlForm form1;
    /// <summary>
    /// Each public field holds one column of the employee row, copied as text by Bind; they stay
    /// null if Bind fails, except xiaolingtong, which starts as an empty string.
    /// </summary>
    public string name;
    public string sex;
    public string Branch;
    public string mm;
    public string workPhone;
    public string movePhone;
    public string url;
    public string Email;
    public string qq;
    public string msn;
    public string marriage;
    public string birthday;
    public string height;
    public string weight;
    public string card;
    public string cardnum;
    public string address;
    public string post;
    public string homephone;
    public string xiaolingtong = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End stops the request here, so nothing below runs without a logged-in user.
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
            return;
        }
        if (!IsPostBack)
        {
            Bind();
        }
    }
    protected void Bind()
    {
        SqlConnection myconnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);   //连数据库
        myconnection.Open();
        // Employeeid comes from the query string; a missing or non-numeric value throws here,
        // before the try, so the error alert below does not cover it.
        int ID = Convert.ToInt32(Request["Employeeid"].ToString());   //(从GridView获得的值)ID
        string sql = "select * from Employee where Employeeid=" + ID + " ";//读取信息
        SqlDataAdapter mySda = new SqlDataAdapter(sql, myconnection);
        DataSet myDataSet = new DataSet();
        try
        {
            mySda.Fill(myDataSet);
            // Only the first returned row is read; if no employee has this ID, Rows[0] throws and
            // the catch shows the generic error alert instead.
            name = myDataSet.Tables[0].Rows[0]["name"].ToString();//姓名
            sex = myDataSet.Tables[0].Rows[0]["sex"].ToString();//性别
            Branch = myDataSet.Tables[0].Rows[0]["Branch"].ToString();//所属部门
            mm = myDataSet.Tables[0].Rows[0]["Speciality"].ToString();//政治面貌
            workPhone = myDataSet.Tables[0].Rows[0]["workPhone"].ToString();//办公电话
            movePhone = myDataSet.Tables[0].Rows[0]["movePhone"].ToString();//移动电话
            url = myDataSet.Tables[0].Rows[0]["url"].ToString();//主页
            Email = myDataSet.Tables[0].Rows[0]["Email"].ToString();//电子邮箱
            qq = myDataSet.Tables[0].Rows[0]["qq"].ToString();//QQ
            msn = myDataSet.Tables[0].Rows[0]["msn"].ToString();//MSN
            marriage = myDataSet.Tables[0].Rows[0]["Marry"].ToString();//婚姻状况
            birthday = myDataSet.Tables[0].Rows[0]["Birthday"].ToString();//生日
            height = myDataSet.Tables[0].Rows[0]["Stature"].ToString();//身高
            weight = myDataSet.Tables[0].Rows[0]["Avoirdupois"].ToString();//体重
            card = myDataSet.Tables[0].Rows[0]["cardtype"].ToString();//证件类型
            cardnum = myDataSet.Tables[0].Rows[0]["cardid"].ToString();//证件号
            address = myDataSet.Tables[0].Rows[0]["Homeaddress"].ToString();//家庭地址
            post = myDataSet.Tables[0].Rows[0]["Post"].ToString();//邮编
            homephone = myDataSet.Tables[0].Rows[0]["HomePhone"].ToString();//家庭电话
            xiaolingtong = myDataSet.Tables[0].Rows[0]["xiaolingtong"].ToString();//考勤卡号
        }
        catch
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
        myconnection.Close();
    }
    protected void btnClearPwd_Click(object sender, EventArgs e)
    {
        //查看对登录用户开放（通讯录也链接到此），初始化密码须有员工管理权限
        try
        {
            // A failed role lookup is treated the same as a missing power; Response.Redirect ends
            // the request, so the reset below runs only for users who pass the check.
            if (!new Sqlselete().selectRolePowerForUser(Session["UserName"].ToString(), "employee"))
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        int employeeid = Convert.ToInt32(Request["Employeeid"]);
        // Format "N" gives 32 hex digits with no dashes and the first 8 are kept, so the new
        // password is always 8 characters drawn from 0-9 and a-f.
        string password = Guid.NewGuid().ToString("N").Substring(0, 8);//随机初始密码
        SqlUpdate staffupdate = new SqlUpdate();
        if (staffupdate.updateClearPwd(employeeid, password))
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('初始化登陆密码成功，初始化密码为" + password + "！')</script>");
        }
        else
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
        // Page_Load binds only on the first request, so without this call the fields would be
        // empty on the page shown after the reset.
        Bind();
    }
}
