/*
 * Lists the remarks stored for one news item, chosen by the id query value, and shows how many
 * there are. getUser turns a remark's stored user value into a display name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NS_DBOP;
public partial class New_RemarkInfo : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // return only leaves Page_Load, so the page is still rendered after the login script.
            return;
        }
        if (!this.IsPostBack)
        {
            Bind();
        }
    }
    public void Bind()
    {
        try
        {
            DBoperate doSql = new DBoperate();
            // A missing id converts to 0; a non-numeric one throws. Any failure in the query or
            // binding is swallowed, which leaves the grid and the count unset.
            DataSet set1 = doSql.ExecuteQuery("select * from NewsRemark where NewID=" + Convert.ToInt32(Request.QueryString["id"]), 0, 0, "remark");
            this.GridView1.DataSource = set1.Tables[0];
            this.GridView1.DataBind();
            lblCount.Text = "共" + set1.Tables[0].Rows.Count + "条记录";

        }
        catch
        {
        }
    }
    /// <summary>
    /// according the user name to get the name
    /// </summary>
    public string getUser(string id)
    {
        // Stays null when the Employee lookup fails, after the error alert has been queued.
        string name=null;
        // userID holds 匿名 for an anonymous remark, otherwise the user name
        if (id == "匿名")
            name = "匿名";
        else
        {
            try
            {
                DBoperate doSql = new DBoperate();
                name = doSql.ExecuteScalar("select Name from Employee where username=@p0", id).ToString();
            }
            catch
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
            }
        }
        return name;
    }
}
