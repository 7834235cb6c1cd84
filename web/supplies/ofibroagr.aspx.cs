/*
 * Shows the current user's borrow requests for approval and records an approve or reject decision.
 * Both command handlers reread the request's state first and write a decision only when it is
 * empty or 未审批, so a decided request cannot be changed here. The grid is rebound on every request
 * and after each write.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class supplies_ofibroagr : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ofiBroBind();
    }
    /// <summary>
    /// Fetches rows for the approver named in Session["username"]; that value must exist or
    /// ToString throws.
    /// </summary>
    protected void ofiBroBind()
    {
        Sqlselete sqlSelect = new Sqlselete();
        string agrName = Session["username"].ToString();
        DataSet ds = sqlSelect.selectOfiBroAgr(agrName);
        if (ds.Tables.Count != 0)
        {
            grdOfiBroAgr.DataSource = ds.Tables[0];
            grdOfiBroAgr.DataBind();
        }
    }
    protected void grdOfiBroAgr_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdOfiBroAgr.PageIndex = e.NewPageIndex;
        ofiBroBind();
    }
    /// <summary>
    /// CommandArgument must parse as an int request id. This handler writes 同意, and
    /// LinkBtnDoNot_Command follows the same path but writes 驳回 and shows its own message.
    /// </summary>
    protected void LinkBtnDo_Command(object sender, CommandEventArgs e)
    {
        int ofibroid = Convert.ToInt32(e.CommandArgument);
        Sqlselete sqlSelect = new Sqlselete();
        string state = sqlSelect.selectOfiBroState(ofibroid);
        if (state == "" || state == "未审批")
        {
            string useragr = Session["username"].ToString();
            SqlUpdate sqlUpdate = new SqlUpdate();
            bool flag = sqlUpdate.updateOfiBroAgr(useragr,"同意", ofibroid);
            if (flag == true)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('审批成功，同意申领！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('审批失败，请重试或联系管理员！')</script>");
            }
            // Rebinds only on the write path; a refused change leaves the grid as Page_Load bound
            // it.
            ofiBroBind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('已经审批完成，无法更改！如若更改请联系办公用品管理员进行处理！')</script>");
        }
    }
    protected void LinkBtnDoNot_Command(object sender, CommandEventArgs e)
    {
        int ofibroid = Convert.ToInt32(e.CommandArgument);
        Sqlselete sqlSelect = new Sqlselete();
        string state = sqlSelect.selectOfiBroState(ofibroid);
        if (state == "" || state == "未审批")
        {
            string useragr = Session["username"].ToString();
            SqlUpdate sqlUpdate = new SqlUpdate();
            bool flag = sqlUpdate.updateOfiBroAgr(useragr, "驳回", ofibroid);
            if (flag == true)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('审批成功，驳回申请！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('审批失败，请重试或联系管理员！')</script>");
            }
            ofiBroBind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('已经审批完成，无法更改！如若更改请联系办公用品管理员进行处理！')</script>");
        }
    }
}
