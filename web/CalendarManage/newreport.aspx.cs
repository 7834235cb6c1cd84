/*
 * Creates a work report. The period list lstCircle is rebuilt from the selected report type on
 * first load and on every type change, so each type offers its own periods. Saving takes the
 * session user, the text boxes and the selected texts of the year, type and period lists. It then
 * inserts the report and redirects to workreport.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class CalendarManage_newreport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            reportType();
        }
    }

    protected void reportType()
    {
        // The codes w, m, s, h and y produce 54 week items, 12 month items, 4 quarter items, 2
        // half-year items and 1 whole-year item. Any other value leaves lstCircle unchanged.
        switch (lstType.SelectedValue)
        {
            case "w":
                lstCircle.Items.Clear();
                for (int i = 1; i <= 54; i++)
                {
                    lstCircle.Items.Add("第" + i + "周");
                }
                break;
            case "m":
                lstCircle.Items.Clear();
                for (int i = 1; i <= 12; i++)
                {
                    lstCircle.Items.Add(i + "月");
                }
                break;
            case "s":
                lstCircle.Items.Clear();
                for (int i = 1; i <= 4; i++)
                {
                    lstCircle.Items.Add("第" + i + "季度");
                }
                break;
            case "h":
                lstCircle.Items.Clear();
                lstCircle.Items.Add("上半年");
                lstCircle.Items.Add("下半年");
                break;
            case "y":
                lstCircle.Items.Clear();
                lstCircle.Items.Add("全年");
                break;
        }
    }
    protected void lstType_SelectedIndexChanged(object sender, EventArgs e)
    {
        reportType();
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string username = "";
        string name = "";
        string reportYear = "";
        string reportType = "";
        string reportCircle = "";
        string reportRecall = "";
        string reportPlan = "";
        string reportNote = "";
        // Without a session user the response ends, so the insert never runs with an empty user
        // name.
        if (Session["username"] != null)
        {
            username = Convert.ToString(Session["username"]);
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请重新登录操作！')</script>");
            Response.Write("<script>alert('会话已结束，请先登录！');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        name = txtName.Text.Trim();
        // The stored type and period are the visible item texts rather than the list values, and
        // workreport.aspx filters on the same type texts.
        reportYear = lstYear.SelectedItem.Text;
        reportType = lstType.SelectedItem.Text;
        reportCircle = lstCircle.SelectedItem.Text;
        reportRecall = txtRecall.Text;
        reportPlan = txtPlan.Text;
        reportNote = txtNote.Text;
        SqlInsert insert = new SqlInsert();
        bool result = insert.insertReport(username, name, reportYear, reportType, reportCircle, reportRecall, reportPlan, reportNote);
        if (result == true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('保存成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('保存失败，请重试或联系管理员！')</script>");
        }
        Response.Redirect("workreport.aspx");
    }
}
