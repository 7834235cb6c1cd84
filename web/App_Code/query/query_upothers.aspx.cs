/*
 * Lets a user with the "query" power upload .xls files into upfiles/othQuery, see them by base
 * name in a drop-down, and delete the selected one. Page_Load checks the session first and then
 * the role power, and fills the list only on first load. Upload and delete both clear the list and
 * rebind it, so the drop-down keeps mirroring the folder contents.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public class query_upothers : System.Web.UI.Page
{
    protected DropDownList listFilename;
    protected Button btnDel;
    protected FileUpload FileUpload;
    protected Button btnUp;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

        //判断是否拥有上传工资附加数据的权限
        #region 判断登录状态
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Response.End stops the request here, so the Session["username"].ToString() below is
            // never reached without a login.
            Response.End();
        }
        #endregion

        #region 权限验证

        string powerStr = "query";
        string userstr = Session["username"].ToString();
        Sqlselete se = new Sqlselete();

        try
        {
            bool power = se.selectRolePowerForUser(userstr, powerStr);

            if (power == false)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            // An exception from the power lookup is handled the same as a denied power: the user
            // is sent to the reminder page.
            Response.Redirect("../Info/remind.aspx?action=1");
        }

        #endregion


        if (!IsPostBack)
        {
            filenameBind();
        }
    }
    protected void btnUp_Click(object sender, EventArgs e)
    {
        if (FileUpload.FileName.Trim() == "")
        {
            Response.Write("<script>alert('请选择文件！')</script>");
            return;
        }
        else
        { 
            //判断上传的是否是excel文件
            string UpFilename = FileUpload.FileName;
            // Takes the last three characters and compares them case-sensitively, so "a.xls"
            // passes while "a.xlsx" (giving "lsx") and "A.XLS" are rejected.
            string temp=UpFilename.Substring(UpFilename.Length-3,3);
            if (!temp.Equals("xls"))
            {
                  Response.Write("<script>alert('本系统只支持EXCEL文件，请确认后上传')</script>");
                  return;
            }
            else 
            { 
             // Files keep their uploaded name, so a second upload with the same name is refused
             // instead of overwriting the stored file.
             string pathFilename =Server.MapPath("..\\upfiles\\othQuery\\"+UpFilename);
             if (System.IO.File.Exists(pathFilename))
             {
                 Response.Write("<script>alert('已经存在此查询数据，请删除后上传')</script>");
             }
             else 
            {
                FileUpload.SaveAs(pathFilename);
                Response.Write("<script>alert('上传成功!')</script>");
                // filenameBind only appends items, so the list is cleared first to avoid duplicate
                // entries.
                listFilename.Items.Clear();
                filenameBind();
            } 
            }   
        }
    }
    protected void btnDel_Click(object sender, EventArgs e)
    {
        string FileName1=listFilename.Text.Trim();

        // Rebuilds the full name by adding ".xls" to the base name shown in the list, matching how
        // filenameBind strips the extension.
        string filepath =Server.MapPath("..\\upfiles\\othQuery\\"+FileName1+".xls");
        
        try
        {
            // File.Delete does not throw for a file that is already gone, so the error message
            // only appears for real failures such as a locked file or missing rights.
            System.IO.File.Delete(filepath);
        }
        catch 
        {
            Response.Write("<script>alert('删除失败，请联系管理员删除！')</script>");
            return;
        }   
        listFilename.Items.Clear();
        filenameBind();
    }
    public void filenameBind()
    {
        try
        {
            string[] str;
            //绑定工资附加字段查询条件
            str = System.IO.Directory.GetFiles(Server.MapPath("..\\upfiles\\othQuery"));
            foreach (string st in str)
            {
                string[] temparr, temparr2;

                // Splits on both separator characters so the last element is the bare file name
                // whichever separator MapPath returned.
                temparr = st.Split('\\', '/');
                string temp = temparr[temparr.Length - 1];
                // Keeps only the text before the first dot, so "pay.extra.xls" is listed as "pay".
                temparr2 = temp.Split('.');
                listFilename.Items.Add(temparr2[0]);
            }
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
    }
}
