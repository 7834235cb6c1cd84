/*
 * Shows which users have read one notice, chosen by the noticeID query value, and offers a way
 * back to the management page. Bind runs on every load, postbacks included.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class notice_noticeReaded : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Bind();
    }

    protected void Bind()
    {
        try
        {
            // A missing or non-numeric noticeID throws here, and the catch reports it as a failed
            // query.
            int noticeID = Convert.ToInt32(Request.QueryString["noticeID"].ToString());
            Sqlselete select = new Sqlselete();
            DataSet ds = select.selectNtsRead(noticeID);
            // The grid is bound only when the query returned at least one table.
            if (ds.Tables.Count != 0)
            {
                GridView2.DataSource = ds.Tables[0];
                GridView2.DataBind();
            }
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('查询失败，请重试或联系管理员！')</script>");
        }
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("noticemanage.aspx");
    }
    protected void GridView2_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
    {
        GridView2.PageIndex = e.NewSelectedIndex;
        Bind();
    }
}
