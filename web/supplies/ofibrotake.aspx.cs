/*
 * Shows logged-in users a grid of borrowing records fetched with the status text 同意, reloaded on
 * every request.
 */
using System;
using System.Data;
using System.Web.UI;

public partial class supplies_ofibrotake : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        Sqlselete sqlSelect = new Sqlselete();
        DataSet ds = sqlSelect.selectOfiBroTake("同意");
        // The grid is bound only when the query returns a table.
        if (ds.Tables.Count != 0)
        {
            grdOfiBroTake.DataSource = ds.Tables[0];
            grdOfiBroTake.DataBind();
        }
    }
}
