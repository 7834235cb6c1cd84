/*
 * Imports employees from an uploaded Excel sheet into the Employee table, for users with the
 * employee power. Page_Load checks the session and the role on every request. btnImport_Click
 * saves the .xls file on the server, reads sheet1 through the Jet OLE DB provider into a DataSet,
 * and inserts each row with one parameterized command inside a single transaction. On success the
 * saved file is deleted and an alert is shown; a failure in either the read or the insert shows an
 * alert instead.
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
using System.Data.OleDb;
using System.IO;

public class Info_importRest : System.Web.UI.Page
{
    protected FileUpload FileUpload1;
    protected Button btnImport;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End ends the request, so the role check below only runs with a session user.
        if (Session["username"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        //权限验证
        string thiskey = "employee";
        string username = Session["username"].ToString();
        Sqlselete selete = new Sqlselete();

        try
        {
            bool hasall = selete.selectRolePowerForUser(username, thiskey);
            if (hasall == false)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }

        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }

    }
    protected void btnImport_Click(object sender, EventArgs e)
    {
        if (FileUpload1.HasFile)
        {
            //先保存文件到服务器里
            if (Path.GetExtension(FileUpload1.FileName).ToLower() == ".xls")
            {
                // The file keeps the name the client sent and is saved under ~/Info/, replacing
                // any file of that name already there.
                string url = Server.MapPath("~/Info/" + FileUpload1.FileName);
                FileUpload1.SaveAs(url);
                // HDR=YES makes the first sheet row the column names, so the header cells must
                // hold exactly the names looked up in the loop below.
                string str = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source='" + url + "';Extended Properties='Excel 8.0;HDR=YES'";
                //把Excel作为一个数据库连接（Jet 只在 Windows 上有；Mono 的 OleDbConnection 构造即抛出，其终结器再抛出会结束整个进程，故不构造）
                if (Type.GetType("Mono.Runtime") != null) { Response.Write("<script>alert('请检查数据格式！')</script>"); return; }
                OleDbConnection oleCon = new OleDbConnection(str);
                // Only the sheet named sheet1 is read; a workbook without such a sheet fails in
                // Fill and gets the data-format alert.
                string strcom = "select * from [sheet1$]";
                OleDbDataAdapter oleda = new OleDbDataAdapter(strcom, oleCon);
                DataSet ds = new DataSet();
                try
                {
                    oleda.Fill(ds);
                }
                catch
                {
                    // On this path the saved file stays on the server; it is deleted only after a
                    // successful import.
                    Response.Write("<script>alert('请检查数据格式！')</script>");
                    return;
                }
                //链接数据库把数据读到库里
                SqlConnection myConnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
                try
                {
                    // One parameter is declared per name, each as NVarChar, so this list must
                    // match the placeholders in the insert text.
                    string[] arr ={"username","password","branch","branchcodeid","src","name","sex","marry","birthday",
                                  "stature","avoirdupois","cardtype","cardid","speciality","addtime","workphone","movephone","homephone",
                                  "xiaolingtong","homeaddress","post","url","email","qq","msn","status" };
                    SqlCommand myCommand = new SqlCommand("", myConnection);
                    //把EXCEL表里导入过来                

                    myCommand.CommandText = "insert into Employee (username,password,Branch,BranchCodeid,src,name,sex,marry,birthday,stature,avoirdupois,cardtype,cardid,speciality,addtime,workphone,movephone,homephone,xiaolingtong,homeaddress,post,url,email,qq,msn,status" +
                         ") values(@username,@password,@branch,@branchcodeid,@src,@name,@sex,@marry,@birthday,@stature,@avoirdupois,@cardtype,@cardid,@speciality,@addtime,@workphone,@movephone,@homephone,@xiaolingtong,@homeaddress,@post,@url,@email,@qq,@msn,@status)";
                    foreach (string p in arr)
                    {
                        myCommand.Parameters.Add("@" + p, SqlDbType.NVarChar);
                    }
                    myConnection.Open();
                    //整张表在一个事务中导入，中途失败则一行也不留
                    myCommand.Transaction = myConnection.BeginTransaction();
                    // Taken once, so every row in one import gets the same add date in yyyy-MM-dd
                    // form.
                    string addtime = DateTime.Now.ToString("yyyy-MM-dd");
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Each header lookup throws if that column is missing from the sheet,
                        // which falls into the catch and leaves the table unchanged.
                        myCommand.Parameters["@UserName"].Value = dr["用户名"];
                        myCommand.Parameters["@password"].Value = dr["密码"];
                        myCommand.Parameters["@branch"].Value = dr["所属部门"];
                        myCommand.Parameters["@branchcodeid"].Value = dr["部门编码"];
                        // src is not read from the sheet and is set to an empty string for every
                        // row.
                        myCommand.Parameters["@src"].Value = "";
                        myCommand.Parameters["@name"].Value = dr["姓名"];
                        myCommand.Parameters["@sex"].Value = dr["性别"];
                        myCommand.Parameters["@marry"].Value = dr["婚姻状况"];
                        myCommand.Parameters["@birthday"].Value = dr["生日"];
                        myCommand.Parameters["@stature"].Value = dr["身高"];
                        myCommand.Parameters["@avoirdupois"].Value = dr["体重"];
                        myCommand.Parameters["@cardtype"].Value = dr["证件类型"];
                        myCommand.Parameters["@cardid"].Value = dr["证件号"];
                        myCommand.Parameters["@speciality"].Value = dr["政治面貌"];
                        myCommand.Parameters["@addtime"].Value = addtime;
                        myCommand.Parameters["@workphone"].Value = dr["办公电话"];
                        myCommand.Parameters["@movephone"].Value = dr["移动电话"];
                        myCommand.Parameters["@homephone"].Value = dr["家庭电话"];
                        myCommand.Parameters["@xiaolingtong"].Value = dr["考勤卡号"];
                        myCommand.Parameters["@homeaddress"].Value = dr["家庭地址"];
                        myCommand.Parameters["@post"].Value = dr["邮编"];
                        myCommand.Parameters["@url"].Value = dr["主页"];
                        myCommand.Parameters["@email"].Value = dr["电子邮箱"];
                        myCommand.Parameters["@qq"].Value = dr["QQ"];
                        myCommand.Parameters["@msn"].Value = dr["MSN"];
                        // Status 1 marks the row as active, the value the employee list and its
                        // searches filter on.
                        myCommand.Parameters["@status"].Value = 1;
                        myCommand.ExecuteNonQuery();
                    }
                    // An empty sheet also reaches this point and commits no rows, so it is
                    // reported as a success.
                    myCommand.Transaction.Commit();
                    myConnection.Close();
                    myCommand.Parameters.Clear();
                    File.Delete(url);
                    this.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('导入成功！');</script>");
                }
                catch
                {
                    myConnection.Close();//关闭即回滚未提交的导入
                    this.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('导入失败，请检查文件格式！');</script>");
                }
            }
            else
            {
                this.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('文件类型不正确！');</script>");
            }
        }
    }
}
