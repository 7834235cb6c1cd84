/*
 * Manages the salary spreadsheets stored in the upfiles/slrQuery folder. Each request first
 * requires a logged-in session and the "salary" role power, otherwise the user is sent to the
 * login page or the reminder page. Uploads are saved under a name built from the chosen year and
 * month, deletes remove the file picked in the dropdown, and both refill that dropdown from the
 * folder afterwards.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.IO;


public partial class query_upsalary : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Ending the response here keeps the session lookup below from running without a
            // logged-in user.
            Response.End();
        }

        string powerStr = "salary";
        string logName = Session["username"].ToString();
        Sqlselete sqlselect = new Sqlselete();
        try
        {
            bool selectRolePower = sqlselect.selectRolePowerForUser(logName, powerStr);
            if (selectRolePower == false)
            {
                
                // Both this path and the catch below send the user to the same reminder page.
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch 
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }



        // The list is filled only on first load; after an upload or delete, the click handlers
        // refill it themselves.
        if (!IsPostBack)
        {
            filenameBind();
        }
    }


    #region  上传工资表菜单按钮事件
    protected void btnUp_Click(object sender, EventArgs e)
    {
        //判断是否有文件
        if (FileUpload.FileName.Trim() == "")
        {
            Response.Write("<script>alert('请选择文件！')</script>");
            return;
        }
        //判断文件类型,只允许XLS格式
        string filename = FileUpload.FileName;
        // Compares the last three characters case-sensitively, so "pay.xls" passes while "pay.XLS"
        // and "pay.xlsx" are rejected.
        string endName = filename.Substring(filename.Length - 3, 3);
        if (endName != "xls")
        {
            Response.Write("<script>alert('本系统只支持EXCEL文件，请确认后上传')</script>");
            return;
        }

        //判断是否有相同的文件名字
        string year = listYear.Text.Trim(); //获得选择项年
        string month = listMonth.Text.Trim();//获得选择项月

        // The saved name is the year text followed directly by the month text, with no separator,
        // so each year and month pair maps to one file.
        string path = Server.MapPath("..\\upfiles\\slrQuery\\" + year + month + ".xls");
        if (File.Exists(path))
        {
            Response.Write("<script>alert('已经存在该月数据，请删除后上传')</script>");
            return;
        }

        FileUpload.SaveAs(path);
        Response.Write("<script>alert('上传成功!')</script>");
        // Clearing first is needed because filenameBind only appends items.
        listFilename.Items.Clear();
        filenameBind();
    }
    #endregion

    #region  删除文件详细
    protected void btnDel_Click(object sender, EventArgs e)
    {
        //获得下拉列表listfilename中选择的文件名
        string filename = listFilename.Text.Trim();
        string path = Server.MapPath("..\\upfiles\\slrQuery\\" + filename);
        if (File.Exists(path))
        {
            try
            {
                File.Delete(path);
            }
            catch 
            {

                Response.Write("<script>alert('删除出错，请联系管理员删除！')</script>");
                return;
            }
            
        }
        // This message also appears when the selected file was not found.
        Response.Write("<script>alert('删除成功')</script>");
        listFilename.Items.Clear();
        filenameBind();
    }
    #endregion

    #region   下拉列表文件名绑定文件名列表
    public void filenameBind()
    {
        try
        {
            string[] filenames = Directory.GetFiles(Server.MapPath("..\\upfiles\\slrQuery")); //获得文件列表
            foreach (string filename in filenames)
            {
                // Keeps only the part after the last separator, so the list holds bare names that
                // btnDel maps back into the same folder.
                string[] pathParts = filename.Split('\\', '/');
                listFilename.Items.Add(pathParts[pathParts.Length - 1]);
            }
        }
        catch 
        {
            // The key "fs" lets this script be registered only once per page.
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }




    }


    #endregion


}
