/*
 * Lets a logged-in user pick an item from lstOfi, preview it through ofibroPic.aspx and submit a
 * borrowing application with start and end times and a reason.
 */
using System;
using System.Data;
using System.Web.UI;

public partial class supplies_ofibro : System.Web.UI.Page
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
            Sqlselete sqlselete = new Sqlselete();
            // The list is filled only on first load so the user's selection survives postbacks;
            // ofiName is shown and ofiid is submitted.
            DataSet ds = sqlselete.selectOfiDetails("1", "1");
            if (ds.Tables.Count != 0)
            {
                lstOfi.DataSource = ds.Tables[0];
                lstOfi.DataTextField = "ofiName";
                lstOfi.DataValueField = "ofiid";
                lstOfi.DataBind();
            }
        }
        // Set on every request so the preview image follows the current selection after each
        // postback.
        imgOfibro.ImageUrl = "ofibroPic.aspx?whichOfibro=" + lstOfi.SelectedValue;
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        DateTime start, end;
        try
        {
            start = Convert.ToDateTime(txtStartTime.Text);
            end = Convert.ToDateTime(txtEndTime.Text);
        }
        catch
        {
            // If either time fails to parse, the user is alerted and the handler stops before any
            // insert.
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请检查申请时间格式！')</script>");
            return;
        }
        SqlInsert sqlinsert = new SqlInsert();
        // Times are passed as strings, with the current time as the application time.
        bool issubmit = sqlinsert.InsertOfiBroApplyFor(Session["UserName"].ToString(), lstOfi.SelectedValue, DateTime.Now.ToString(), start.ToString(), end.ToString(), txtReason.Text);
        if (issubmit)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('申请成功，请及时关注申请结果！')</script>");
        }
        else
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('申请失败，请重试或联系管理员！')</script>");
        }
    }
}
