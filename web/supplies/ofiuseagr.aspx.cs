/*
 * Lists supply requests awaiting the current user's approval and records approve or reject
 * decisions. The state is an integer: 0 is pending, 1 approved, 2 rejected, and the grid's row
 * hook turns those numbers into text. Both decision handlers reread the state and write only while
 * it is still 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class supplies_ofiuseagr : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no session user, the script sends the top frame to the login page and Response.End
        // stops the request, so ofiUseBind is not reached.
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        ofiUseBind();
    }
    protected void ofiUseBind()
    {
        Sqlselete sqlSelect = new Sqlselete();
        string agrName = Session["username"].ToString();
        DataSet ds = sqlSelect.selectOfiUseAgr(agrName);
        if (ds.Tables.Count != 0)
        {
            grdOfiUseAgr.DataSource = ds.Tables[0];
            grdOfiUseAgr.DataBind();
        }
    }
    //审核办公用品申领同意操作
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        // Passes 1 to record approval; LinkButton2_Command is the same path with 2 for rejection.
        // Any state other than 0 refuses the change and skips the rebind.
        int ofiUseid = Convert.ToInt32(e.CommandArgument);
        Sqlselete sqlSelect = new Sqlselete();
        int state = sqlSelect.selectOfiUseState(ofiUseid);
        if (state == 0)
        {
            string useragr = Session["username"].ToString();
            SqlUpdate sqlUpdate = new SqlUpdate();
            bool flag = sqlUpdate.updateOfiUseAgr(useragr, 1, ofiUseid);
            if (flag == true)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('审批成功，同意申领！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('审批失败，请重试或联系管理员！')</script>");
            }
            ofiUseBind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('已经审批完成，无法更改！如若更改请联系办公用品管理员进行处理！')</script>");
        }
    }
    //审核办公用品申领驳回
    protected void LinkButton2_Command(object sender, CommandEventArgs e)
    {
        int ofiUseid = Convert.ToInt32(e.CommandArgument);
        Sqlselete sqlSelect = new Sqlselete();
        int state = sqlSelect.selectOfiUseState(ofiUseid);
        if (state == 0)
        {
            string useragr = Session["username"].ToString();
            SqlUpdate sqlUpdate = new SqlUpdate();
            bool flag = sqlUpdate.updateOfiUseAgr(useragr, 2, ofiUseid);
            if (flag == true)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('审批成功，驳回申请！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('审批失败，请重试或联系管理员！')</script>");
            }
            ofiUseBind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('已经审批完成，无法更改！如若更改请联系办公用品管理员进行处理！')</script>");
        }
    }
    /// <summary>
    /// The page index is set before rebinding so the new page is rendered.
    /// </summary>
    protected void grdOfiUseAgr_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdOfiUseAgr.PageIndex = e.NewPageIndex;
        ofiUseBind();
    }
    /// <summary>
    /// Cell 7 must be the state column. Once a check matches, the cell holds text, so the later
    /// checks cannot match again; a value outside 0 to 2 is shown unchanged.
    /// </summary>
    protected void grdOfiUseAgr_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (e.Row.Cells[7].Text == "0")
            {
                e.Row.Cells[7].Text = "未审批";
            }
            if (e.Row.Cells[7].Text == "1")
            {
                e.Row.Cells[7].Text = "审批通过";
            }
            if (e.Row.Cells[7].Text == "2")
            {
                e.Row.Cells[7].Text = "已驳回";
            }
        }
    }
}
