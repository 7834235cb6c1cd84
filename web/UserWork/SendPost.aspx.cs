/*
 * Composes internal mail with file attachments for the signed-in user. Each user has a folder
 * under upfiles/mailFiles named by the lowercased user name, with a tempFiles subfolder that
 * stages attachments: the first load creates or empties it, upload adds to it, btnAttDel removes
 * from it, and lstAttBind always lists its contents. On first load the form may be filled from a
 * draft (mt=21) or from a received mail as a reply or forward. Sending or saving moves the staged
 * files into a new folder named by a yyyyMMddHHmmss timestamp and stores that name in the
 * appurtenance column, so later readers find the files.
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
using System.IO;
using System.Web.Mail;
public partial class UserWork_SendPost : System.Web.UI.Page
{
    public static string src = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        

        // Folder preparation and prefill happen only on the first request; on postbacks the staged
        // files and form values must survive.
        if(!IsPostBack)
        {
            string Employees = Session["UserName"].ToString().ToLower();
            // Whichever case applies, tempFiles ends up existing and empty, so the attachment list
            // starts fresh.
            if(!Directory.Exists(Server.MapPath("~/upfiles/mailFiles/"+Employees+"")))//无当前用户的邮件附件文件夹 创建包括临时文件夹
             { 
                Directory.CreateDirectory(Server.MapPath("~/upfiles/mailFiles/"+Employees+""));                
                Directory.CreateDirectory(Server.MapPath("~/upfiles/mailFiles/"+Employees+"\\tempFiles"));                
            } 
            else if(!Directory.Exists(Server.MapPath("~/upfiles/mailFiles/"+Employees+"\\tempFiles")))//存在用户文件夹 无临时文件夹
            {
             Directory.CreateDirectory(Server.MapPath("~/upfiles/mailFiles/"+Employees+"\\tempFiles"));                
            }
            else//将临时文件夹中原来的文件删除
            {
              string[] del = Directory.GetFiles(Server.MapPath("~/upfiles/mailFiles/"+Employees+"\\tempFiles"));
             for(int i = 0;i<del.Length;i++)
              {
               if(File.Exists(del[i]))
               {
                File.Delete(del[i]);
               }
              }
            } 
         //开始forward处理          
       SqlConnection Myconn=new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
       Sqlselete dbo = new Sqlselete();
       Myconn.Open();
       try
       {
         // For a new message without mt or sid, ToString on the missing value throws and the outer
         // empty catch leaves the form blank; mt is URL-decoded, then parsed as an integer.
         int MaiType = Convert.ToInt32(System.Web.HttpUtility.UrlDecode(Request.QueryString["mt"].ToString()));
         string sendId = Request.QueryString["sid"].ToString();
         string appurtenance = "";
         if(MaiType == 21)//草稿
         {
           DataSet data = dbo.selectDraftMailWithSid(sendId);
           for(int i = 0; i < data.Tables[0].Rows.Count; i++)
           {
              // Filling stops at the first row not owned by the current user, so another user's
              // draft leaves the form empty.
              if(data.Tables[0].Rows[i]["username"].ToString().ToLower() != Employees) break;
              UserNames.Value = data.Tables[0].Rows[i]["Meetname"].ToString();
              txTitle.Value = data.Tables[0].Rows[i]["title"].ToString();
              DropDownList1.Text = data.Tables[0].Rows[i]["type"].ToString();
              appurtenance = data.Tables[0].Rows[i]["Appurtenance"].ToString();
              txContent.Text = data.Tables[0].Rows[i]["Content"].ToString();
           }
           // Recipients are stored semicolon-terminated; for a;b; this yields a','b, the form
           // selectMeetName is given.
           string tempUsername = UserNames.Value.TrimEnd(';').Replace(";","','");
       
           DataSet receiveName = dbo.selectMeetName(tempUsername);
           string names = "";
           // Each returned Name gets a trailing semicolon, so txtOtherMan mirrors the shape of
           // UserNames.
           for(int i = 0; i < receiveName.Tables[0].Rows.Count; i++)
           {
              names +=  receiveName.Tables[0].Rows[i]["Name"].ToString() + ";";              
           }
           
           txtOtherMan.Value =  names;
           //append file
           if(Directory.Exists(Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\"+appurtenance+"")))
           {
              string[] append = Directory.GetFiles(Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\"+appurtenance+""));
              for(int i = 0;i<append.Length;i++)
              {
                // Splitting on both separators and taking the last piece gives the bare file name.
                string[] sArray = append[i].Split('\\', '/');
                 File.Copy(append[i],Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\tempFiles\\" + sArray[sArray.Length - 1]),true);
              }
           }
            lstAttBind();   
         }
         else
         {
            // A reply needs both un and n in the query string; if either is missing, ToString on
            // null throws and the catch below handles the request as a forward instead.
            try
             {
                
                // un is URL-decoded into UserNames, and n is shown in txtOtherMan with a semicolon
                // appended, matching the terminated list form.
                UserNames.Value =System.Web.HttpUtility.UrlDecode(Request.QueryString["un"].ToString().Trim());
                txtOtherMan.Value =Request.QueryString["n"].ToString()+ ";";
                
               // The subselects look up the employee display names of the sender and the recipient
               // for the quoted header.
               string sql = "select (select [name] from employee where username = sendname) " +
                            "as sname,(select [name] from employee where username = meetname) as mname,email.* from email " +
                            "where [sid] =@sid";
               SqlCommand Mycommand=new SqlCommand(sql,Myconn);
               Mycommand.Parameters.AddWithValue("@sid", sendId);
               SqlDataReader MyReader=Mycommand.ExecuteReader(); 
                //设置reply标题和正文
                if(MyReader.Read() && Convert.ToString(MyReader["meetname"]).ToLower() == Employees)
               {
                   txTitle.Value = "Re:" + Convert.ToString(MyReader["Title"]);
                   // The original is quoted below two blank lines in grey HTML with From, To,
                   // SendDate and Content lines.
                   txContent.Text = "<BR><BR><FONT Color=#999999>From:" + Convert.ToString(MyReader["sname"]) + "<BR>To:" + Convert.ToString(MyReader["mname"]) + "<BR>SendDate:" + Convert.ToString(MyReader["Pubdate"]) + "<BR>Content:<BR>" +
                      Convert.ToString(MyReader["content"]) + "</FONT>";
               }
             }            
             catch
             {
                //设置forward标题、正文与附件
                   try
                   {
                    string sql1 = "select (select [name] from employee where username = sendname) " +
                            "as sname,(select [name] from employee where username = meetname) as mname,email.* from email " +
                            "where [sid] =@sid";
                       SqlCommand Mycommand1=new SqlCommand(sql1,Myconn);
                       Mycommand1.Parameters.AddWithValue("@sid", sendId);
                       SqlDataReader MyReader1=Mycommand1.ExecuteReader(); 
                      // Same recipient check as for replies; a forward copies title, type, body
                      // and attachments.
                      if(MyReader1.Read() && Convert.ToString(MyReader1["meetname"]).ToLower() == Employees)
                      {

                     txTitle.Value = "Fw: " + Convert.ToString(MyReader1["Title"]);
                     DropDownList1.Text = Convert.ToString(MyReader1["Type"]);
                     txContent.Text = Convert.ToString(MyReader1["content"]) + "<BR><BR><FONT Color=#999999>From:" + Convert.ToString(MyReader1["sname"]) + "<BR>To:" + Convert.ToString(MyReader1["mname"]) + "<BR>SendDate:" + Convert.ToString(MyReader1["Pubdate"]) + "<BR>Content:<BR>" +
                      Convert.ToString(MyReader1["content"]) + "</FONT>";
                     string appurtenance1 = Convert.ToString(MyReader1["appurtenance"]);
                     // bnSend copied each recipient's attachments into that recipient's own folder
                     // under the same timestamp name, so the files are found under the current
                     // user's folder; if that folder is missing, GetFiles throws and the empty
                     // catch ends the prefill.
                     string[] file = Directory.GetFiles(Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\" + appurtenance1+""));
                     for (int i = 0; i < file.Length; i++)
                     {
                        string[] sArray = file[i].Split('\\', '/');
                        File.Copy(file[i],Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\tempFiles\\" + sArray[sArray.Length - 1]),true);

                     }
                     lstAttBind();        
                   }
                   }
                   catch
                   {

                   }               
             }

         }
       }
       catch
       {
           
       }
       // Reached on every first load, as both catches swallow errors from the prefill.
       Myconn.Close();
      }//if (!IsPostBack)....
    }
 
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Opens MailSend.aspx in a small popup, then sends this window back one step in history.
        Response.Write("<script>window.open('MailSend.aspx','','width=390,height=370,top=250,left=280')</script>");
        Response.Write("<script>location='javascript:history.go(-1)'</script>");
    }
    protected void bnUpload_ServerClick(object sender, EventArgs e)
    {
         // FileName is empty when no file was chosen.
         if (FileUpload1.FileName == "")
           {
             ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('请选择文件后上传')</script>");
             return;
           }
         else
         {  
            // The file keeps its client-side name inside the staging folder, and the list is
            // rebuilt from disk.
            FileUpload1.SaveAs(Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\tempFiles\\" + FileUpload1.FileName));  
            lstAttBind();                    
         }
    }
    protected void lstAttBind()
    {
        // The list is rebuilt from the directory each time rather than appended to, so it always
        // matches what tempFiles holds; bnSend later copies by these list entries.
        string[] files = Directory.GetFiles(Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\tempFiles"));   
        lstAtt.Items.Clear();
        for(int i = 0;i<files.Length;i++)
        {
            string[] sArray = files[i].Split('\\', '/');
            lstAtt.Items.Add(sArray[sArray.Length-1]);
        }  
    }
    protected void bnSend_ServerClick(object sender, EventArgs e)
    {


        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            return;
        }
        // Both recipient fields and a non-blank title are required; content and attachments may be
        // empty.
        if (txtOtherMan.Value == "" || UserNames.Value == "" || txTitle.Value.Trim() =="")
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('接收邮件人和邮件标题必须填写！')</script>");
        }
        else
        {
            //附件处理开始
                        DateTime datetime = System.DateTime.Now;
            //时间通过dateTime格式化生成 
            string sendFiles = Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\"+datetime.ToString("yyyyMMddHHmmss"));
            
              // The folder is named by the send time to the second in yyyyMMddHHmmss form;
              // CreateDirectory does nothing if a same-second folder already exists.
              Directory.CreateDirectory(sendFiles);                  
            // Staged files are copied into the timestamp folder, overwriting same names, and then
            // deleted, which leaves tempFiles empty for the next compose.
            string[] source = Directory.GetFiles(Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\tempFiles"));                    
              for(int i = 0;i<source.Length;i++)  
              {
                  string[] sArray=source[i].Split('\\', '/');                
                  File.Copy(source[i],sendFiles+"\\"+sArray[sArray.Length-1],true);        
              }              
             for(int i = 0;i<source.Length;i++)
              {
                 if(File.Exists(source[i]))
                       {
                         File.Delete(source[i]);
                       }
              }  
            //发送者目录下建立文件夹并拷贝
            
            //附件处理结束

            SqlConnection Myconn=new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            Myconn.Open();
            string title = txTitle.Value.Trim();
            string type= DropDownList1.SelectedItem.Text;
            string Content=txContent.Text.Trim();
            string sendname= Session["UserName"].ToString();
            string Meetname=UserNames.Value.Trim();

            DateTime now=System.DateTime.Now;
            string display="未读";

                      // UserNames ends with a semicolon, so the last split piece is empty and the
                      // loop stops before it: a;b; splits into a, b and an empty string, giving
                      // two Email rows.
                      string[] Uarray=Meetname.Split(';');
              for(int i=0;i<Uarray.Length-1;i++)
                {
                 // The insert lists no columns, so it depends on Email's column order; each
                 // recipient gets a row with the initial display value and the shared timestamp
                 // folder name.
                 string sql="insert into Email values(@title,@type,@content,@sendname,@meetname,@pubdate,@display,@appurtenance)";
                 SqlCommand Mycommand=new SqlCommand(sql,Myconn);
                 Mycommand.Parameters.AddWithValue("@title", title);
                 Mycommand.Parameters.AddWithValue("@type", type);
                 Mycommand.Parameters.AddWithValue("@content", Content);
                 Mycommand.Parameters.AddWithValue("@sendname", sendname);
                 Mycommand.Parameters.AddWithValue("@meetname", Uarray[i]);
                 Mycommand.Parameters.AddWithValue("@pubdate", now.ToString());
                 Mycommand.Parameters.AddWithValue("@display", display);
                 Mycommand.Parameters.AddWithValue("@appurtenance", datetime.ToString("yyyyMMddHHmmss"));
                 Mycommand.ExecuteNonQuery();
                //中转目录下建立文件
                if(Uarray[i].Trim().ToLower()!=Session["UserName"].ToString().Trim().ToLower() && Uarray[i].IndexOfAny(new char[] { '/', '\\' }) < 0 && Uarray[i].Trim('.') != "")
                {              
                // A recipient's folder may not exist yet; either way a subfolder with the same
                // timestamp name is created so appurtenance resolves for them too.
                if(!Directory.Exists(Server.MapPath("~/upfiles/mailFiles/"+Uarray[i].ToLower()+"")))
                {
                    Directory.CreateDirectory(Server.MapPath("~/upfiles/mailFiles/"+Uarray[i].ToLower()+""));
                    Directory.CreateDirectory(Server.MapPath("~/upfiles/mailFiles/"+Uarray[i].ToLower()+"\\"+datetime.ToString("yyyyMMddHHmmss")));
                }
                else
                {
                     Directory.CreateDirectory(Server.MapPath("~/upfiles/mailFiles/"+Uarray[i].ToLower()+"\\"+datetime.ToString("yyyyMMddHHmmss")));
                }
                for(int k=0;k<lstAtt.Items.Count;k++)
                {
                    // lstAtt still holds the names bound before the move, restored from view
                    // state, and those files now sit in sendFiles.
                    File.Copy(sendFiles+"\\"+lstAtt.Items[k].Text,Server.MapPath("~/upfiles/mailFiles/"+Uarray[i].ToLower()+"\\"+datetime.ToString("yyyyMMddHHmmss"))+"\\"+lstAtt.Items[k].Text);
               }
                }
            }
            Myconn.Close();
            // A second connection writes one SendMail row for the sender, holding the full
            // semicolon list of recipients rather than one row per person.
            SqlConnection Sendconn=new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            Sendconn.Open();
            string sendSql="insert into SendMail values(@title,@type,@content,@sendname,@meetname,@pubdate,@appurtenance)";
            SqlCommand sendCommand=new SqlCommand(sendSql,Sendconn);
            sendCommand.Parameters.AddWithValue("@title", title);
            sendCommand.Parameters.AddWithValue("@type", type);
            sendCommand.Parameters.AddWithValue("@content", Content);
            sendCommand.Parameters.AddWithValue("@sendname", sendname);
            sendCommand.Parameters.AddWithValue("@meetname", Meetname);
            sendCommand.Parameters.AddWithValue("@pubdate", now.ToString());
            sendCommand.Parameters.AddWithValue("@appurtenance", datetime.ToString("yyyyMMddHHmmss"));
            sendCommand.ExecuteNonQuery();
            Sendconn.Close();            
            Response.Write("<script>alert('发送成功！');window.location.href='Bottom.aspx';</script>");
        }
    }
    protected void bnSave_ServerClick(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
        }
        else
        {
               //保存 的附件处理          
            DateTime datetime = System.DateTime.Now;
            //时间通过dateTime格式化生成 
            string sendFiles = Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\"+datetime.ToString("yyyyMMddHHmmss"));
            
              // Same move as in bnSend: staged files go into a new timestamp folder, and tempFiles
              // is emptied.
              Directory.CreateDirectory(sendFiles);                  
            string[] source = Directory.GetFiles(Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\tempFiles"));                    
              for(int i = 0;i<source.Length;i++)  
              {
                  string[] sArray=source[i].Split('\\', '/');                
                  File.Copy(source[i],sendFiles+"\\"+sArray[sArray.Length-1],true);        
              }              
             for(int i = 0;i<source.Length;i++)
              {
                 if(File.Exists(source[i]))
                       {
                         File.Delete(source[i]);
                       }
              }                
            //  发送者目录下建立文件夹并拷贝              

            //保存附件处理结束

        SqlConnection Myconn=new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        Myconn.Open();
        string title = txTitle.Value.Trim();
        string type= DropDownList1.SelectedItem.Text;
        string Content=txContent.Text.Trim();
        string Meetname=UserNames.Value.Trim();
        DateTime now=System.DateTime.Now;
        // The Draft insert relies on column order; recipients are kept as the raw UserNames text,
        // which the draft branch of Page_Load later splits again.
        string sql="insert into Draft values(@adddate,@title,@type,@content,@meetname,@appurtenance,@username)";
        SqlCommand Mycommand=new SqlCommand(sql,Myconn);
        Mycommand.Parameters.AddWithValue("@adddate", now.ToString());
        Mycommand.Parameters.AddWithValue("@title", title);
        Mycommand.Parameters.AddWithValue("@type", type);
        Mycommand.Parameters.AddWithValue("@content", Content);
        Mycommand.Parameters.AddWithValue("@meetname", Meetname);
        Mycommand.Parameters.AddWithValue("@appurtenance", datetime.ToString("yyyyMMddHHmmss"));
        Mycommand.Parameters.AddWithValue("@username", Session["UserName"].ToString());
        Mycommand.ExecuteNonQuery();
        Myconn.Close();
        Response.Write("<script>alert('保存成功！');window.location.href='MailListC.aspx';</script>");
        }
    }
    protected void btnAttDel_Click(object sender, EventArgs e)
    {
        // Deletes the selected attachment's file from tempFiles, then rebuilds the list so the
        // removed name disappears.
        if( File.Exists(Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\tempFiles\\" + lstAtt.SelectedItem.Text.Trim())))
        {
                    File.Delete(Server.MapPath("~/upfiles/mailFiles/"+Session["username"].ToString().ToLower()+"\\tempFiles\\" + lstAtt.SelectedItem.Text.Trim()));
        }
          lstAttBind();
    }
}
