/*
 * Lists the signed-in user's borrow applications in a paged grid and lets the user delete ones not
 * yet approved. Anonymous visitors get a login alert, and the response ends before bind runs.
 * Every load, postbacks included, rebinds the grid. A successful delete binds it again so the
 * removed row disappears.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class supplies_ofibroCheck : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Response.End stops the page here, so bind never reads a null session value.
            Response.End();
        }

        bind();


    }
    public void bind()
    {
        
        string username = Session["username"].ToString();
        Sqlselete myuse = new Sqlselete();
        try
        {
            DataSet dr = myuse.selectAllOfibroWithUsername(username);
            // If the query returns no tables, Tables[0] throws and the empty catch leaves the grid
            // as it was.
            grdOfibro.DataSource = dr.Tables[0];
            grdOfibro.DataBind();



        }
        catch
        { }

    }






    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        string broid = e.CommandArgument.ToString().Trim();
        string status = e.CommandName.Trim();
        // A command named 同意 gets an alert and returns before any delete call is made.
        if (status == "同意")
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('对不起，已经批准的申请无法删除！如若取消申请，请联系办公设备管理员。')</script>");
            return;
        }

        SqlDelete sqldelete = new SqlDelete();
        try
        {
            bool result = sqldelete.deleteOfiBro(broid);
            if (result)
            {

                this.ClientScript.RegisterStartupScript(this.GetType(), "hh", "<script>alert('删除成功！')</script>");
                bind();

            }
            else
            {

                this.ClientScript.RegisterStartupScript(this.GetType(), "jj", "<script>alert('删除失败，请重试或联系管理员。')</script>");
            }
        }
        catch
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }


    }
    protected void grdOfibro_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Setting the index shows nothing new until bind refills the grid for that page.
        grdOfibro.PageIndex = e.NewPageIndex;
        bind();
    }
    protected void grdOfibro_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            Label lblName = (Label)e.Row.FindControl("lblName");
            Label lblStarttime = (Label)e.Row.FindControl("lblStarttime");
            Label lblEndtime = (Label)e.Row.FindControl("lblEndtime");
            Label lblReason = (Label)e.Row.FindControl("lblReason");
            Label status = (Label)e.Row.FindControl("lblStatus");

            // The checks run one after another on the label text; once a code becomes wording, the
            // later checks no longer match, and codes other than 0, 1 and 2 are shown unchanged.
            if (status.Text.Trim() == "0")
            {
                status.Text = "未审批";
            }
            if (status.Text.Trim() == "1")
            {
                status.Text = "审批通过";
            }
            if (status.Text.Trim() == "2")
            {
                status.Text = "审批拒绝";
            }

        }
    }
}
