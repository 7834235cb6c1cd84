/*
 * Edits an existing work report, chosen by the id query parameter. On the first request Bind reads
 * the report into the public fields and copies the name, summary, plan and note into the text
 * boxes. The other fields are filled for the page markup to read. Saving reads the four boxes
 * back, updates the report with the same id, then redirects to wrdetail.aspx for that id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class CalendarManage_editwr : System.Web.UI.Page
{
    /// <summary>
    /// Bind and btnSave_Click each read this again from the query string, because an instance field
    /// does not survive from one request to the next.
    /// </summary>
    private int id;
    public string name = "";
    public string branch = "";
    public string reportName = "";
    public string reportYear = "";
    public string reportType = "";
    public string reportCircle = "";
    public string reportSum = "";
    public string reportPlan = "";
    public string reportNote = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Bind();
        }
    }
    protected void Bind()
    {
        // A missing id becomes 0, since Convert.ToInt32 returns 0 for a null string, while a
        // non-numeric value throws.
        id = Convert.ToInt32(Request.QueryString["id"]);
        Sqlselete s = new Sqlselete();
        System.Data.SqlClient.SqlDataReader dr = s.selectReportDetailByID(id.ToString());
        if (dr.Read())
        {
            name = dr["name"].ToString();
            branch = dr["branch"].ToString();
            reportName = dr["reportName"].ToString();
            reportYear = dr["reportYear"].ToString();
            reportType = dr["reportType"].ToString();
            reportCircle = dr["reportCircle"].ToString();
            reportSum = dr["reportSum"].ToString();
            reportPlan = dr["reportPlan"].ToString();
            reportNote = dr["reportNote"].ToString();
        }
        dr.Close();
        txtName.Text = reportName;
        txtRecall.Text = reportSum;
        txtPlan.Text = reportPlan;
        txtNote.Text = reportNote;
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        reportName = txtName.Text.Trim();
        reportSum = txtRecall.Text;
        reportPlan = txtPlan.Text;
        reportNote = txtNote.Text;
        id = Convert.ToInt32(Request.QueryString["id"]);
        SqlUpdate sqlU = new SqlUpdate();
        // Only these four values are passed, so name, branch, year, type and period are not
        // changed by this page.
        bool result = sqlU.updateWorkReport(id, reportName, reportSum, reportPlan, reportNote);
        if (result == true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('保存成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('保存失败，请重试或联系管理员！')</script>");
        }
        Response.Redirect("wrdetail.aspx?"+"id="+id);
    }
}
