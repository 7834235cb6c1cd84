/*
 * Form that starts a new workflow. The first load fills the type and branch lists, then fills the
 * employee list for the first branch. Submit checks the title and next handler and works out the
 * time mark and a folder stamp. It then saves an optional attachment under the user's folder and
 * records everything through InsertFlow.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Flow_newflow : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        if (!IsPostBack)
        {
            Sqlselete selete = new Sqlselete();
            DataSet type = selete.selectAllFlowType();
            if (type.Tables.Count != 0)
            {
                lstType.DataSource = type.Tables[0];
                lstType.DataTextField = "TypeName";
                lstType.DataValueField = "TypeID";
                lstType.DataBind();
            }
            DataSet branch = selete.selectBranch();
            lstBranch.DataSource = branch.Tables[0];
            lstBranch.DataTextField = "branch";
            lstBranch.DataValueField = "codeid";
            lstBranch.DataBind();
            // Calls the change handler directly, with null arguments it never reads, so the
            // employee list matches the default branch before any postback.
            lstBranch_SelectedIndexChanged(null, null);
        }
    }
    protected void lstBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        Sqlselete selete = new Sqlselete();
        // Employees show their name and carry their username as the value, and that username is
        // passed to InsertFlow as the next handler.
        lstEmployee.DataSource = selete.selectName(lstBranch.SelectedValue).Tables[0];
        lstEmployee.DataTextField = "name";
        lstEmployee.DataValueField = "username";
        lstEmployee.DataBind();
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (txtTitle.Text.Trim() == "" || lstEmployee.SelectedValue == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('标题和下一流转人员都需填写！')</script>");
            return;
        }
        string username = Session["UserName"].ToString();
        DateTime pubdate = System.DateTime.Now;
        // The submit time to the second, 14 digits from year to second, names the attachment
        // folder and is stored with the flow so its files can be found later.
        string folder = pubdate.ToString("yyyyMMddHHmmss");
        // The mark records which times were given: 0 for none, 1 for start only, 2 for end only, 3
        // for both. A time that is not given defaults to the submit time.
        int timemark = 0;
        DateTime starttime = pubdate, endtime = pubdate;
        if (txtStartTime.Text.Trim() != "")
        {
            // The text is parsed with the current culture, and text that cannot be parsed throws.
            starttime = Convert.ToDateTime(txtStartTime.Text.Trim());
            timemark += 1;
        }
        if (txtEndTime.Text.Trim() != "")
        {
            endtime = Convert.ToDateTime(txtEndTime.Text.Trim());
            timemark += 2;
        }
        if (FileUpload1.HasFile)
        {
            string dir = Server.MapPath("~/upfiles/flowFiles/" + username + "/" + folder);
            System.IO.Directory.CreateDirectory(dir);
            // GetFileName drops any client-side path, so only the bare file name is saved in the
            // folder.
            FileUpload1.SaveAs(dir + "/" + System.IO.Path.GetFileName(FileUpload1.FileName));
        }
        SqlInsert insert = new SqlInsert();
        // Passes the branch and employee display texts alongside the employee username.
        bool isok = insert.InsertFlow(lstType.SelectedValue, username, pubdate, txtTitle.Text.Trim(), lstBranch.SelectedItem.Text, lstEmployee.SelectedItem.Text, lstEmployee.SelectedValue,
            timemark.ToString(), starttime, endtime, lstUrgent.SelectedValue, folder, txtContent.Text, "0", "");
        if (isok)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交成功！');self.location.href='myflow.aspx'</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败，请重试或联系管理员')</script>");
        }
    }
}
