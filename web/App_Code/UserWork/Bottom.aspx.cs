/*
 * Lists the signed-in user's mail in a paged grid, narrows it to a date range on request, opens a
 * message for reading, and deletes a message along with the files in its attachment folder. Every
 * path takes the user from session. Bind is the shared loader used on first load, after paging and
 * after a delete, while the date query binds its own result. Data access goes through Sqlselete
 * and SqlDelete.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public class UserWork_Bottom : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtSdate;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtEdate;
    
    protected global::System.Web.UI.WebControls.Button btnQuery;
    
    protected global::System.Web.UI.WebControls.GridView grdMail;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e) {
        // Response.End stops the request here, so a visitor without a session user gets only the
        // alert script and never reaches Bind or an event handler.
        if (Session["UserName"] == null) {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        if (!IsPostBack) {
            Bind();
        }
    }

    /// <summary>
    /// Binds the full, unfiltered mail list for the session user. If the query or the binding
    /// throws, the empty catch leaves the grid as view state restored it.
    /// </summary>
    public void Bind() {
        string userName = Session["username"].ToString();
        Sqlselete select = new Sqlselete();
        try {
            DataSet ds = select.selectMailWithUsername(userName);
            grdMail.DataSource = ds.Tables[0];
            grdMail.DataBind();
        } catch {
        }
    }

    protected void btnQuery_Click(object sender, EventArgs e) {
        if (txtSdate.Value == "" || txtEdate.Value == "") {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请输入日期！')</script>");
            return;
        }
        string userName = Session["username"].ToString();
        // Both conversions run before the try block, so text that is non-empty but not a date
        // throws here and is not swallowed.
        DateTime startDate = Convert.ToDateTime(txtSdate.Value);
        DateTime endDate = Convert.ToDateTime(txtEdate.Value);
        Sqlselete select = new Sqlselete();
        try {
            DataSet ds = select.selectMailWithUsernameAndTimespan(userName, startDate, endDate);
            grdMail.DataSource = ds.Tables[0];
            grdMail.DataBind();
        } catch {
        }
    }

    protected void grdMail_PageIndexChanging(object sender, GridViewPageEventArgs e) {
        // Bind reloads the unfiltered list, so turning a page after a date query shows that page
        // of all mail, not of the filtered set.
        grdMail.PageIndex = e.NewPageIndex;
        Bind();
    }

    protected void LinkButton1_Command(object sender, CommandEventArgs e) {
        Response.Redirect("MailRead.aspx?sid=" + e.CommandArgument.ToString());
    }

    protected void LinkButton2_Command(object sender, CommandEventArgs e) {
        if (Session["UserName"] == null) {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            return;
        }
        string sid = e.CommandArgument.ToString();
        string userName = Session["UserName"].ToString().ToLower();
        Sqlselete select = new Sqlselete();
        DataSet ds = select.selectMailDetailWithSid(sid);
        if (ds.Tables.Count != 0) {
            // The attachment folder name is read from the mail row before the row is deleted
            // below. Only the files inside the folder are removed; the folder itself stays.
            string appurtenance = ds.Tables[0].Rows[0]["appurtenance"].ToString().Trim();
            if (Directory.Exists(Server.MapPath("~/upfiles/mailFiles/" + userName + "\\" + appurtenance))) {
                string[] files = Directory.GetFiles(Server.MapPath("~/upfiles/mailFiles/" + userName + "\\" + appurtenance));
                for (int i = 0; i < files.Length; i++) {
                    if (File.Exists(files[i])) {
                        File.Delete(files[i]);
                    }
                }
            }
        }
        SqlDelete delete = new SqlDelete();
        if (delete.deleteMailWithSid(sid)) {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('删除成功！')</script>");
            // Rebinding after a successful delete stops the grid from showing the removed row.
            Bind();
            return;
        }
        ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('删除失败，请重试或联系管理员！')</script>");
    }
}
