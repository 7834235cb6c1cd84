/*
 * Code-behind for a page that either adds a new employee or edits an existing one, chosen by
 * whether the query string carries Employeeid. Page_Load requires a logged-in session and a passed
 * role check. On the first request it binds the department list and, in edit mode, fills the form
 * from the Employee row. Button1_Click checks the input and inserts a row with a random password,
 * Button3_Click updates the row named in the query string, and Button4_Click returns to
 * RestBranch.aspx. The upload handler saves a photo under upfiles/staffPic and leaves its file
 * name in the static src field, which the insert reads.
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
using System.IO;
using System.Data.Sql;
using System.Data.SqlClient;




public partial class Info_AddRest : System.Web.UI.Page
{
    /// <summary>
    /// Holds the file name of the last successful photo upload, or an empty string. Being static,
    /// it belongs to the class, not to a page instance, so one value is shared by every request and
    /// user until it is overwritten.
    /// </summary>
    private static string src = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Ending the response stops the button handlers too. The script written here sends the
        // whole window, not just this frame, to the login page.
        if (Session["username"] == null) //检测用户是否登录
        {
            Response.Write("<script>alert('请先登录!');" + "top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        // The fixed key "employee" is what the role check tests the logged-in user against for
        // this page.
        string pageName = "employee";
        string username = Session["username"].ToString();//登录验证
        Sqlselete objselect = new Sqlselete();
        try
        {
            // A false result and any exception from the check both send the user to remind.aspx
            // with action=1, so the form is never shown without permission.
            bool v = objselect.selectRolePowerForUser(username, pageName);
            if (v == false)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }


        // These run on every request, postbacks included, so the upload control and its button
        // start hidden each time, before the add/edit branch.
        FileUpload1.Visible = false;
        button2.Visible = false;



        // Only the first GET loads data. On postbacks the list items and field values come back
        // from view state and the posted form, so rebinding here would overwrite what the user
        // typed.
        if (!IsPostBack)//验证是否为回发
        {
            SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            conn.Open();
            string sql2 = "select * from branch";//打开部门数据连接并绑定视图
            SqlDataAdapter sda2 = new SqlDataAdapter(sql2, conn);
            DataSet ds2 = new DataSet();
            try
            {
                // If the query fails, the empty catch leaves the department list unbound and the
                // page still renders.
                sda2.Fill(ds2);
                Branch.DataSource = ds2;
                // Each item shows the Branch column as its text and carries codeid as its value.
                // The handlers store both as branch and BranchCodeid.
                Branch.DataTextField = "Branch";
                Branch.DataValueField = "codeid";
                Branch.DataBind();
                conn.Close();
            }
            catch
            {

            }



            // A present Employeeid means edit mode: the add panels and the add button are hidden
            // and the update button is shown.
            if (Request["Employeeid"] != null)//判断是去修改还是添加
            {
                MyPanel.Visible = false;
                Button1.Visible = false;
                Button3.Visible = true;
                MyPanel2.Visible = false;
                Label2.Text = "修改员工信息";
                // A non-numeric id throws here, outside any try, so the request fails instead of
                // showing the form.
                int employeeid = Convert.ToInt32(Request["Employeeid"].ToString());

                SqlConnection conn1 = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);//打开数据库连接
                conn1.Open();
                string sql1 = "select * from Employee where Employeeid=" + employeeid;
                SqlCommand cmd1 = new SqlCommand(sql1, conn1);//执行并把值赋予前台
                SqlDataReader dr1 = cmd1.ExecuteReader();
                // If no row matches the id, the form stays empty but remains in edit mode.
                if (dr1.Read())
                {
                    name.Text = dr1["name"].ToString();
                    // Empty values are skipped. A stored value that matches no item makes
                    // FindByValue return null, so the stored text must equal an item value.
                    if (dr1["sex"].ToString() != "")
                    {
                        sex.Items.FindByValue(dr1["sex"].ToString()).Selected = true;
                    }
                    if (dr1["Marry"].ToString() != "")
                    {
                        Marry.Items.FindByValue(dr1["Marry"].ToString()).Selected = true;
                    }
                    // For a list control, setting Text also selects by value, so the later
                    // SelectedValue assignment with BranchCodeid decides which department ends up
                    // selected.
                    Branch.Text = dr1["branch"].ToString().Trim();  
                    Branch.SelectedValue = dr1["BranchCodeid"].ToString();

                    Birthday.Text = dr1["Birthday"].ToString();                    
                    Stature.Text = dr1["Stature"].ToString();
                    Avoirdupois.Text = dr1["Avoirdupois"].ToString();
                    cardtype.Text = dr1["cardtype"].ToString();
                    cardid.Text = dr1["cardid"].ToString();
                    Speciality.Text = dr1["Speciality"].ToString();
                    workPhone.Text = dr1["workPhone"].ToString();
                    movePhone.Text = dr1["movePhone"].ToString();
                    HomePhone.Text = dr1["HomePhone"].ToString();
                    xiaolingtong.Text = dr1["xiaolingtong"].ToString();
                    Homeaddress.Text = dr1["Homeaddress"].ToString();
                    Post.Text = dr1["Post"].ToString();
                    url.Text = dr1["url"].ToString();
                    Email.Text = dr1["Email"].ToString();
                    qq.Text = dr1["qq"].ToString();
                    msn.Text = dr1["msn"].ToString();
                    lstIfEdit.SelectedValue = dr1["reviseFlag"].ToString();
                }
                conn1.Close();
            }
            else//为添加员工而打开
            {
                // Add mode shows the panels that only the insert path uses and shows the add
                // button instead of the update button.
                MyPanel.Visible = true;
                Button1.Visible = true;
                Button3.Visible = false;
                Label2.Text = "添加员工";
                MyPanel2.Visible = true;
            }

        }
    }


    protected void Button1_Click(object sender, EventArgs e)//添加按钮
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);//打开数据库连接
        try
        {

            string name1 = name.Text.Trim();
            // Both username and name are required. The alert script is written straight into the
            // response and the rest of the page still renders.
            if (username.Text.Trim() == "" || name.Text.Trim() == "")
            {

                Response.Write("<script>alert('姓名和用户名必须填写')</script>");
            }
            else
            {
                Sqlselete sqlselete = new Sqlselete();
                // Single quotes are doubled to keep the username inside its SQL literal. Only rows
                // with status=1 count, so a name used only by rows with another status can be
                // reused.
                DataSet dsName = sqlselete.SelectEmp("username= '" + username.Text.Trim().Replace("'", "''") + "' and status=1");
                if (dsName.Tables[0].Rows.Count != 0)
                {
                    // The "fs" key registers one startup script, which runs when the page loads
                    // again, and return skips the insert.
                    ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('已经存在此用户名，请更换用户名！')</script>");
                    return;
                }

                conn.Open();
               
                // If the department list is empty, SelectedItem is null and the exception is
                // caught below as a database error, which closes the connection.
                string branch = Branch.SelectedItem.Text;
                string branchCodeid = Branch.SelectedItem.Value;
                // Sex, marital status and card type are stored as the item text, while Page_Load
                // reselects sex and marital status by value. An edit shows the saved choice only
                // if each item's text equals its value.
                string sex1 = sex.SelectedItem.Text;
                string marry1 = Marry.SelectedItem.Text;
                string birthday1 = Birthday.Text.Trim();
                string stature1 = Stature.Text.Trim();
                string avoirdupois1 = Avoirdupois.Text.Trim();
                string cardtype1 = cardtype.SelectedItem.Text;
                string cardid1 = cardid.Text.Trim();
                string speciality1 = Speciality.Text.Trim();
                DateTime addtime = DateTime.Now;
                // The date is saved as a short date string in the server's current culture, not as
                // a DateTime value.
                string addtime1 = addtime.ToShortDateString();
               
                string workPhone1 = workPhone.Text.Trim();
                string movePhone1 = movePhone.Text.Trim();
                string homePhone1 = HomePhone.Text.Trim();
                string xiaoLingtong1 = xiaolingtong.Text.Trim();
                string homeAddress1 = Homeaddress.Text.Trim();
                string post1 = Post.Text.Trim();
                string url1 = url.Text.Trim();
                string email1 = Email.Text.Trim();
                string qq1 = qq.Text.Trim();
                string msn1 = msn.Text.Trim();
                string ifEdit = lstIfEdit.SelectedValue;   
                // Format "N" gives 32 hex digits without hyphens, and the first 8 become the
                // password, for example "3f2a9c1b".
                string password1 = Guid.NewGuid().ToString("N").Substring(0, 8);
                
                // Every new row gets its own random initial password, shown once in the message
                // below, and status '1'. That status is what the duplicate-username check above
                // filters on.
                string sql = "insert into Employee (username,password,branch,branchCodeid,src,name,sex,marry,birthday,stature,avoirdupois,cardtype,cardid,speciality,addtime,workphone,movephone,homephone,xiaolingtong,homeaddress,post,url,email,qq,msn,status,ReviseFlag) values(@username,@password,@branch,@branchCodeid,@src,@name,@sex," +
                    "@marry,@birthday,@stature,@avoirdupois,@cardtype,@cardid,@speciality,@addtime,@workphone," +
                    "@movephone,@homephone,@xiaolingtong,@homeaddress,@post,@url,@email,@qq,@msn,'1',@reviseFlag)";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@username", username.Text.Trim());
                cmd.Parameters.AddWithValue("@password", password1);
                cmd.Parameters.AddWithValue("@branch", branch);
                cmd.Parameters.AddWithValue("@branchCodeid", branchCodeid);
                // This uses whatever file name the static field holds at this moment, which is
                // empty when no upload has succeeded.
                cmd.Parameters.AddWithValue("@src", src ?? "");
                cmd.Parameters.AddWithValue("@name", name1);
                cmd.Parameters.AddWithValue("@sex", sex1);
                cmd.Parameters.AddWithValue("@marry", marry1);
                cmd.Parameters.AddWithValue("@birthday", birthday1);
                cmd.Parameters.AddWithValue("@stature", stature1);
                cmd.Parameters.AddWithValue("@avoirdupois", avoirdupois1);
                cmd.Parameters.AddWithValue("@cardtype", cardtype1);
                cmd.Parameters.AddWithValue("@cardid", cardid1);
                cmd.Parameters.AddWithValue("@speciality", speciality1);
                cmd.Parameters.AddWithValue("@addtime", addtime1);
                cmd.Parameters.AddWithValue("@workphone", workPhone1);
                cmd.Parameters.AddWithValue("@movephone", movePhone1);
                cmd.Parameters.AddWithValue("@homephone", homePhone1);
                cmd.Parameters.AddWithValue("@xiaolingtong", xiaoLingtong1);
                cmd.Parameters.AddWithValue("@homeaddress", homeAddress1);
                cmd.Parameters.AddWithValue("@post", post1);
                cmd.Parameters.AddWithValue("@url", url1);
                cmd.Parameters.AddWithValue("@email", email1);
                cmd.Parameters.AddWithValue("@qq", qq1);
                cmd.Parameters.AddWithValue("@msn", msn1);
                cmd.Parameters.AddWithValue("@reviseFlag", ifEdit);

                cmd.ExecuteNonQuery();
                // The alert shows the generated password, then the script navigates to
                // RestBranch.aspx.
                Response.Write("<script>alert('添加成功！初始密码为" + password1 + "');window.location.href='RestBranch.aspx';</script>");
                conn.Close();
            }
          
        }
        catch
        {
            // Closing a connection that never opened, as on the early validation paths that throw,
            // does not raise an error.
            conn.Close();
            Response.Write("<script>alert('数据库错误！！')</script>");
        }
    }

    protected void Button4_Click(object sender, EventArgs e)//取消
    {
        Response.Redirect("RestBranch.aspx");
    }

    /// <summary>
    /// An empty upload clears src, so the next insert saves no photo name.
    /// </summary>
    protected void button2_Click(object sender, EventArgs e)//上传图片事件
    {

        if (FileUpload1.PostedFile.ContentLength == 0)
        { src = ""; return; }
        string name1 = name.Text.Trim();
        string postFileName = FileUpload1.PostedFile.FileName;
        // FileInfo is used here only to read the extension of the name the client sent, which
        // keeps its leading dot.
        System.IO.FileInfo file = new System.IO.FileInfo(postFileName);
        string extStr = file.Extension;
        // The comparison is case-sensitive: ".jpg" passes but ".JPG" falls to the error branch.
        if (extStr.Equals(".jpg") || extStr.Equals(".gif") || extStr.Equals(".png") || extStr.Equals(".ico"))
        {
            // The saved file is named after the employee name typed into the form, so two
            // employees with the same name and extension share one file.
            string fileName = name1 + extStr;
            string physicsPath = Server.MapPath("~");
            // GetFullPath resolves any ".." segments. For a name such as "..\x" the resolved file
            // lands in upfiles rather than staffPic, the directories differ, and the upload is
            // refused.
            string uploadDir = Path.GetFullPath(physicsPath + "\\upfiles\\staffPic");
            string uploadPath = Path.GetFullPath(physicsPath + "\\upfiles\\staffPic\\" + fileName);
            if (!string.Equals(Path.GetDirectoryName(uploadPath), uploadDir, StringComparison.OrdinalIgnoreCase))
            {
                Label1.Text = "图片上传格式不正确";
                return;
            }
            // src is set before SaveAs, so it already holds the new name even if saving throws.
            src = fileName;
            FileUpload1.PostedFile.SaveAs(uploadPath);
            Label1.Text = "图片上传成功";
            src = name1 + extStr;
        }
        else
        {
            Label1.Text = "图片上传格式不正确";
        }


    }

    protected void Button3_Click(object sender, EventArgs e)//修改按钮
    {
        string name1 = name.Text;
        // Edit mode reads the same controls as the add handler. A department list with no
        // selection makes SelectedItem null and throws before any database work.
        string branch = Branch.SelectedItem.Text;
        string branchCodeid = Branch.SelectedItem.Value;
        string sex1 = sex.SelectedItem.Text;
        string marry1 = Marry.SelectedItem.Text;
        string birthday1 = Birthday.Text.Trim();
        string stature1 = Stature.Text.Trim();
        string avoirdupois1 = Avoirdupois.Text.Trim();
        string carttype1 = cardtype.SelectedItem.Text;
        string cardid1 = cardid.Text.Trim();
        string speciality1 = Speciality.Text.Trim();
        DateTime addtime = DateTime.Now;
        string addtime1 = addtime.ToShortDateString();
        string workPhone1 = workPhone.Text.Trim();
        string movePhone1 = movePhone.Text.Trim();
        string homePhone1 = HomePhone.Text.Trim();
        string xiaoLingtong1 = xiaolingtong.Text.Trim();
        string homeAddress1 = Homeaddress.Text.Trim();
        string post1 = Post.Text.Trim();
        string url1 = url.Text.Trim();
        string email1 = Email.Text.Trim();
        string qq1 = qq.Text.Trim();
        string msn1 = msn.Text.Trim();
        string ifEdit = lstIfEdit.SelectedValue;   
        

        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);//打开数据库连接
        // Edit mode depends on Employeeid staying in the query string, which the postback to the
        // same URL carries along. The connection opens only after the id converts.
        int employeeid = Convert.ToInt32(Request["Employeeid"].ToString());

        // The update leaves username, password, src, addtime and status unchanged. employeeid is
        // an int, so only digits reach the SQL text.
        string sql = "update Employee set  Name=@name,sex=@sex,Marry=@marry,Birthday=@birthday,Stature=@stature,branch=@branch" +
            ",BranchCodeid=@branchCodeid,Avoirdupois=@avoirdupois,cardtype=@cardtype,cardid=@cardid,Speciality=@speciality" +
            ",workPhone=@workPhone,movePhone=@movePhone,HomePhone=@homePhone,xiaolingtong=@xiaolingtong,Homeaddress=@homeaddress" +
            ",Post=@post,url=@url,Email=@email,qq=@qq,msn=@msn,reviseFlag=@reviseFlag where Employeeid=" + employeeid;
        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.AddWithValue("@name", name1);
        cmd.Parameters.AddWithValue("@sex", sex1);
        cmd.Parameters.AddWithValue("@marry", marry1);
        cmd.Parameters.AddWithValue("@birthday", birthday1);
        cmd.Parameters.AddWithValue("@stature", stature1);
        cmd.Parameters.AddWithValue("@branch", branch);
        cmd.Parameters.AddWithValue("@branchCodeid", branchCodeid);
        cmd.Parameters.AddWithValue("@avoirdupois", avoirdupois1);
        cmd.Parameters.AddWithValue("@cardtype", carttype1);
        cmd.Parameters.AddWithValue("@cardid", cardid1);
        cmd.Parameters.AddWithValue("@speciality", speciality1);
        cmd.Parameters.AddWithValue("@workPhone", workPhone1);
        cmd.Parameters.AddWithValue("@movePhone", movePhone1);
        cmd.Parameters.AddWithValue("@homePhone", homePhone1);
        cmd.Parameters.AddWithValue("@xiaolingtong", xiaoLingtong1);
        cmd.Parameters.AddWithValue("@homeaddress", homeAddress1);
        cmd.Parameters.AddWithValue("@post", post1);
        cmd.Parameters.AddWithValue("@url", url1);
        cmd.Parameters.AddWithValue("@email", email1);
        cmd.Parameters.AddWithValue("@qq", qq1);
        cmd.Parameters.AddWithValue("@msn", msn1);
        cmd.Parameters.AddWithValue("@reviseFlag", ifEdit);
                                                  
        // Open sits outside the try, so a connection failure propagates instead of showing the
        // alert below.
        conn.Open();
        try
        {
            cmd.ExecuteNonQuery();
            // On success the script alerts, then sends the browser back to RestBranch.aspx.
            Response.Write("<script>alert('修改成功!');window.location.href='RestBranch.aspx';</script>");
            conn.Close();
        }
        catch
        {
            conn.Close();
            // On failure the page re-renders with the posted values and shows a generic retry
            // message through a startup script.
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
    }
}
