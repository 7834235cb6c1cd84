/*
 * Edits one existing news item. On first load it checks the login and the newsdel permission,
 * reads the item named by the NewsID query value, and fills the title, the rich-text content and
 * the remark dropdown. On save it writes those fields back, together with the current user's
 * Employeeid and the current time. Both steps read NewsID from the URL, so that value must stay in
 * the address across postbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using NS_DBOP;
public partial class New_NewsEdit : System.Web.UI.Page
{
    /// <summary>
    /// Holds the AllowRemark value read from the row. A new page object is made for each request,
    /// so this only carries data within the first load. It stays "0" when no row is found, which
    /// selects remark option 0.
    /// </summary>
    private string allowRemark = "0";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        if (!new Sqlselete().selectRolePowerForUser(Session["UserName"].ToString(), "newsdel"))
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        if (!IsPostBack)
        {
            int newsid = Convert.ToInt32(Request.QueryString["NewsID"].ToString());
            Sqlselete Sel = new Sqlselete();
            SqlDataReader dr = Sel.SelectNews(newsid);
            if (dr.Read())
            {
                txtTitle.Text = dr["title"].ToString();
                txtNewsContent.Text = dr["Content"].ToString();
                allowRemark = dr["AllowRemark"].ToString();
            }
            dr.Close();
            if (allowRemark == "0")
            {
                drpRemark.SelectedValue = "0";
            }
            else
            {
                drpRemark.SelectedValue = "1";
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string title = txtTitle.Text;
        string content = txtNewsContent.Text;
        int remark = Convert.ToInt32(drpRemark.SelectedItem.Value.ToString());
        try
        {
            DBoperate doSql = new DBoperate();
            int intUID = Convert.ToInt32(doSql.ExecuteScalar("select Employeeid from Employee where username='" + Convert.ToString(Session["UserName"]).Replace("'", "''") + "'"));
            // Single quotes in the title and content are doubled so they stay inside their SQL
            // literals. pubdate takes DateTime.Now as rendered by the server's current culture. A
            // missing NewsID converts to 0, so the where clause then targets newsID=0.
            string str = "update News set Title='" + title.Replace("'", "''") + "', Content='" + content.Replace("'", "''") + "', AllowRemark=" + remark + ",userid=" + intUID + ",pubdate='" + DateTime.Now + "' where newsID=" + Convert.ToInt32(Request.QueryString["NewsID"]);
            int result = doSql.ExecuteUpdate(str);
            // When no row is updated, neither the success alert nor an error alert appears.
            if (result > 0)
            {
                Response.Write("<script>alert('保存成功！');window.location.href='NewManage.aspx'</script>");
            }
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }

    }
}
