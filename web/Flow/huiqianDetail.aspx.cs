/*
 * Countersign detail page for one entry in the user's huiqian list. Page_Load runs on every
 * request and fills public fields (title, author name, content, flow id) from the row whose hqID
 * equals the hqid query value. Saving needs both a title and an opinion, then sends them with the
 * current time to updateHqContent, keyed by the sr query value. On success it returns to
 * FlowHqList.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Flow_huiqianDetail : System.Web.UI.Page
{
    public string title = "";
    public string name = "";
    public string content = "";
    public string flowid = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        Sqlselete selete = new Sqlselete();
        DataSet ds = selete.selectHuiqianList(Session["username"].ToString());
        if (ds.Tables.Count != 0)
        {
            // Convert.ToInt32 turns a missing hqid into 0; when several rows match, the last one
            // wins, and when none match, the fields stay empty.
            foreach (DataRow row in ds.Tables[0].Select("hqID=" + Convert.ToInt32(Request.QueryString["hqid"])))
            {
                title = row["Title"].ToString();
                // The author is shown as the Expr6 value, a space, then the Expr5 value.
                name = row["Expr6"].ToString() + " " + row["Expr5"].ToString();
                content = row["Expr7"].ToString();
                flowid = row["FlowID"].ToString();
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (txtHqTitle.Text.Trim() == "" || txtHqContent.Text.Trim() == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('会签标题和会签意见都需填写！')</script>");
            return;
        }
        SqlUpdate update = new SqlUpdate();
        bool isok = update.updateHqContent(Session["UserName"].ToString(), Request.QueryString["sr"], txtHqTitle.Text.Trim(), txtHqContent.Text.Trim(), System.DateTime.Now);
        if (isok)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('会签成功！');self.location.href='FlowHqList.aspx'</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('会签失败，请重试或联系管理员')</script>");
        }
    }
}
