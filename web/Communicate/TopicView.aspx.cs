/*
 * Shows one forum topic with its replies, takes new replies, and lets the section moderator or
 * "admin" delete the topic or single replies. Page_Load stores topId in Session and counts a view.
 * bind fills the topic labels and the reply grid from Session["topId"]. A moderator check against
 * Session["secId"] then shows the delete buttons. The reply and delete handlers reuse
 * Session["topId"] and the ids that bind stores in each button's CommandName and CommandArgument.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DAL;
using MyBind;
using DotNetTextBox;

public partial class Communicate_TopicView : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
           {
               Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>"); 
               Response.End();
           }

        if (!IsPostBack)
        {
            int topIdValue;
            // The click count rises only on a first request with a valid integer topId, so reply
            // and delete postbacks are not counted as views.
            if (Request["topId"] != null && int.TryParse(Request["topId"].ToString(), out topIdValue))
            {
                string topId = topIdValue.ToString();
                Session["topId"] = topId;
                bbsTopic cli = new bbsTopic();
                cli.AddClickCount(topId);
            }
            bind();

            string userName = Session["username"].ToString();
            Sqlselete Bind = new Sqlselete();
            // Any exception, including a missing Session["secId"], is swallowed and leaves the
            // delete buttons hidden.
            try
            {
                string master = Bind.selectBBSMaster(Session["secId"].ToString());

                // The comparison ignores case, a null moderator becomes "", and the user "admin"
                // always passes.
                if ((master ?? "").ToLower() == userName.ToLower() || userName.ToLower() == "admin")
                {
                    btnDelTopic.Visible = true;

                    // This runs after bind, so the grid rows already exist; bind on its own sets
                    // them hidden at this point because the topic button starts hidden.
                    for (int i = 0; i < GridView2.Rows.Count; i++)
                    {
                        ((LinkButton)GridView2.Rows[i].FindControl("btnDelReply")).Visible = true;
                    }
                }
             }
            catch { }

        }
    }

    public void bind()
    {
        if (Session["topId"] != null)
        {
            string topId = Session["topId"].ToString();
            bbsTopic cs = new bbsTopic();
            // Only the first matching row is used for the topic header.
            DataTable dtable = cs.GetDetailedList("t.id=" + topId).Tables[0];
            if (dtable.Rows.Count > 0)
            {
                lblFloor.Text = "楼主";
                lblUser.Text = dtable.Rows[0]["name"].ToString();
                // Titles are HTML-encoded, while content is assigned as stored, so markup from the
                // editor renders as markup.
                lblTitle.Text = HttpUtility.HtmlEncode(dtable.Rows[0]["title"].ToString());
                lblSendT.Text = dtable.Rows[0]["sendTime"].ToString();
                lblCC.Text = dtable.Rows[0]["clickCount"].ToString();
                lblRC.Text = dtable.Rows[0]["replyCount"].ToString();
                lblContent.Text = dtable.Rows[0]["content"].ToString();

                // The topic id goes in CommandName and the section id in CommandArgument, for the
                // delete handler and its redirect back to the section list.
                btnDelTopic.CommandName = dtable.Rows[0]["id"].ToString();
                btnDelTopic.CommandArgument = dtable.Rows[0]["secId"].ToString();
            }

            bbsReply bbsre = new bbsReply();
            DataTable dtable2 = bbsre.GetDetailedList("r.tpcId=" + topId).Tables[0];
            GridView2.DataSource = dtable2.DefaultView;
            GridView2.DataBind();

            // Table row i and grid row i match because the grid is bound to the whole table.
            // Floors count from 1, so the third reply shows 3楼.
            for (int i = 0; i < dtable2.Rows.Count; i++)
            {
                ((Label)GridView2.Rows[i].FindControl("lblFloor")).Text = Convert.ToString(i + 1) + "楼";
                ((Label)GridView2.Rows[i].FindControl("lblTitle")).Text = HttpUtility.HtmlEncode(dtable2.Rows[i]["title"].ToString());
                ((Label)GridView2.Rows[i].FindControl("lblUser")).Text = dtable2.Rows[i]["name"].ToString();
                ((Label)GridView2.Rows[i].FindControl("lblContent")).Text += dtable2.Rows[i]["content"].ToString();
                ((Label)GridView2.Rows[i].FindControl("lblSendT")).Text = dtable2.Rows[i]["replyTime"].ToString();
                ((LinkButton)GridView2.Rows[i].FindControl("btnDelReply")).CommandName = dtable2.Rows[i]["id"].ToString();
                ((LinkButton)GridView2.Rows[i].FindControl("btnDelReply")).CommandArgument = dtable2.Rows[i]["tpcId"].ToString();
                ((LinkButton)GridView2.Rows[i].FindControl("btnDelReply")).Visible = btnDelTopic.Visible;
            }
        }
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Response.Redirect("BBSListView.aspx");
    }
    protected void Submit1_ServerClick(object sender, EventArgs e)
    {
        if (Session["topId"] != null && Session["UserName"] != null)
        {
            // Both the title and the editor text are required.
            if (txTitle.Value.Trim() == "" || WebEditor1.Text.Trim() == "")
            {
                lblErrorMsg.Text = "请填写完整信息!";
                return;
            }

            bbsReply cli = new bbsReply();
            Model.bbsReply mcli = new Model.bbsReply();
            mcli.tpcId = int.Parse(Session["topId"].ToString());
            string userName = Session["UserName"].ToString();
            Sqlselete tool = new Sqlselete();
            // int.Parse throws if the lookup by user name does not return an integer.
            mcli.userId = int.Parse(tool.SelectEmpByUserName(userName));
            mcli.title = txTitle.Value.Trim();
            mcli.replyTime = DateTime.Now;
            mcli.content = WebEditor1.Text;

            int n = cli.Add(mcli);

            if (n > 0)
            {
                WriteScript.Mesg(Response, "保存成功");
            }

            // The rebind runs even when Add fails, so the list always reflects the database.
            bind();
        }
    }
    protected void btnDelTopic_Click(object sender, EventArgs e)
    {
        bbsTopic myTopic = new bbsTopic();
        // Any non-zero count is treated as success, followed by a redirect to the topic's section
        // list.
        int n = myTopic.Delete(Convert.ToInt32(btnDelTopic.CommandName));
        if (n != 0)
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('删除成功！');self.location.href='BBSListView.aspx?secId=" + btnDelTopic.CommandArgument + "'</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('删除失败，请重试或联系管理员！')</script>");
        }

    }
    protected void btnDelReply_Command(object sender, CommandEventArgs e)
    {
        bbsTopic myTopic = new bbsTopic();
        // Only exactly one affected row counts as success. The reply id comes from the CommandName
        // that bind set.
        int n = myTopic.DeleteReply(Convert.ToInt32(e.CommandName));
        if (n == 1)
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('删除成功！');</script>");
            bind();
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('删除失败，请重试或联系管理员！')</script>");
        }

    }
}
