/*
 * Lists the logged-in user's car-use applications and lets the user delete any that are not yet
 * approved. bind calls Sqlselete.selectOneAllCarUse on every request, postbacks included. Any
 * exception leaves the grid unbound without a message. grdCar_RowDataBound replaces status codes
 * 0, 1 and 2 with text. LinkButton1_Command refuses deletion when the status passed as CommandName
 * is "1"; otherwise it calls SqlDelete.deleteCaruse and rebinds on success.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class car_allapply : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        // Binding on every request rebuilds the grid from the database before the command and
        // paging handlers run.
        bind();
    }

    public void bind()
    {
        string username = Session["username"].ToString();
        Sqlselete findData = new Sqlselete();
        try
        {
            DataSet ds = findData.selectOneAllCarUse(username);

            grdCar.DataSource = ds.Tables[0];
            grdCar.DataBind();
        }
        catch
        {

        }
    }
    protected void grdCar_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblName = (Label)e.Row.FindControl("lblName");
            Label lblStarttime = (Label)e.Row.FindControl("lblStarttime");
            Label lblEndtime = (Label)e.Row.FindControl("lblEndtime");
            Label lblReason = (Label)e.Row.FindControl("lblReason");
            Label lblStatus = (Label)e.Row.FindControl("lblStatus");
            // Each check tests the text that may already have been replaced, so at most one
            // replacement happens. A code outside 0 to 2 is shown as stored.
            if (lblStatus.Text.Trim() == "0")
            {
                lblStatus.Text = "未审批";
            }
            if (lblStatus.Text.Trim() == "1")
            {
                lblStatus.Text = "审批通过";
            }
            if (lblStatus.Text.Trim() == "2")
            {
                lblStatus.Text = "审批拒绝";
            }
        }
    }
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString().Trim();
        // The status comes from CommandName and the id from CommandArgument, both bound in the
        // markup. Only "1" blocks deletion, so rows with status 0 or 2 can be deleted.
        string status = e.CommandName.Trim();
        if(status =="1")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('对不起，已经批准的申请无法删除！如若取消申请，请联系车辆管理员。')</script>");
            return;
        }
        SqlDelete deleteData = new SqlDelete();
        try
        {
            // A false result means the delete did not succeed; the grid is rebound only on
            // success.
            bool isOk = deleteData.deleteCaruse(id);
            if (isOk)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "hh", "<script>alert('删除成功！')</script>");
                bind();
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "jj", "<script>alert('删除失败，请重试或联系管理员。')</script>");
            }
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
    }
    protected void grdCar_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Setting PageIndex before rebinding makes the grid show the requested page of freshly
        // loaded data.
        grdCar.PageIndex = e.NewPageIndex;
        bind();
    }
}
