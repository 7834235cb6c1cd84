/*
 * Lists the topics of one forum section for a logged-in user. Page_Load sends users without a
 * session login to the login page, then on first load saves the section id from the query string
 * into the session and calls bind. bind fills the grid and the header labels, then sets a flag
 * image and a reply/click label on each row. The edit, delete and add handlers act only while a
 * section id is in the session. Edit and delete read the topic id from the grid's "id" data key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

public class Communicate_Images_BBSListView : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlImage Img1;
    protected Label lblTit;
    protected Image imgSecTip;
    protected Label lblSec;
    protected Image imgTipCount;
    protected Label lblTopCount;
    protected Label lblTip;
    protected Label lblSecMst;
    protected GridView GridView1;
    protected ImageButton imbAddTop;
    protected ImageButton imbBack;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        
        // The script sends the whole window to the login page, and Response.End stops the request
        // so nothing below runs without a login.
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        // This is set on every request so that DataKeys in the edit and delete handlers still
        // resolve the topic id on postback.
        GridView1.DataKeyNames = new string[] { "id" };
        if (!IsPostBack)
        {
            // The section id is kept in the session so postbacks and the redirect after a delete,
            // which carries no query string, still list the same section.
            if(Request.QueryString["secId"]!=null)
            {
                string id = Request.QueryString["secId"].ToString();
                Session["secId"] = id;
            }
            bind();
            
            string power = "bbs";
            string username = Session["username"].ToString();
            Sqlselete csel = new Sqlselete();
            try
            {
                // Columns 7 and 8 are shown only when the power lookup returns "1"; any exception
                // leaves them as the markup sets them.
                string p = csel.selectPower(username, power);
                if (p.Trim().Equals("1"))
                {

                    GridView1.Columns[7].Visible = true;
                    GridView1.Columns[8].Visible = true;
                }
            }
            catch { }
            
            
        }

    
       
    }

    #region 加载帖字
    public void bind()
    {
       
        if (Session["secId"] != null)
        {
            string secId = Session["secId"].ToString();
            int secNo;
            // A non-numeric section id binds nothing, and only the reparsed number goes into the
            // filters.
            if (!int.TryParse(secId, out secNo))
            {
                return;
            }
            secId = secNo.ToString();
            DAL.bbsTopic myTopic = new DAL.bbsTopic();
            DataTable topicDT = myTopic.GetDetailedList(" t.secId="+secId).Tables[0];

            GridView1.DataSource = topicDT.DefaultView;
            GridView1.DataBind();

            #region 版块信息
            DAL.bbsSection mySec = new DAL.bbsSection();
            DataTable secDT = mySec.GetList("id=" + secId).Tables[0];
            if (secDT.Rows.Count > 0)
            {
                lblSec.Text = "当前版块『" + secDT.Rows[0]["name"].ToString() + "』";


            }


            lblTopCount.Text = "共" + topicDT.Rows.Count.ToString() + "条主题";
            lblTip.Text = "版主:";
            //取版主
            lblSecMst.Text = getSecMst(secId);
            #endregion
            // Table row i is paired with grid row i, so the grid must show the same rows in the
            // same order.
            for (int i = 0; i < topicDT.Rows.Count; i++)
            {
               
                string s = topicDT.Rows[i]["flag"].ToString().Trim();
                int flagNumber = 0;
                // An empty flag keeps 0; any other text goes through int.Parse, which throws if it
                // is not numeric.
                if (!s.Equals("") || s.Equals(DBNull.Value))
                {
                    flagNumber = int.Parse(s);
                }
                string flagImg = myTopic.getFlag(flagNumber);
                Image img = (Image)GridView1.Rows[i].Cells[0].FindControl("imgFlag");
                img.ImageUrl = flagImg;


                #region 帖子热度
                string rc = topicDT.Rows[i]["replyCount"].ToString();
                string cc = topicDT.Rows[i]["clickCount"].ToString();
                // For example, replyCount "3" and clickCount "40" give "3/40".
                string rateStr = attentionRate(rc, cc);

                Label LabRate = (Label)GridView1.Rows[i].FindControl("lblRate");
                LabRate.Text = rateStr;
                #endregion

            }
        }
    }
    /// <summary>
    /// 帖子关注度(回复数/点击数)
    /// </summary>
    /// <param name="replyCount">回复</param>
    /// <param name="clickCount">点击</param>
    /// <returns>回复数/点击数</returns>
    public string attentionRate(string replyCount, string clickCount)
    {
        string ar = "";
        // An empty count becomes "0", so "" and "12" give "0/12".
        if (replyCount.Equals("") || replyCount.Equals(DBNull.Value))
        {
            ar = "0";
        }
        else
        {
            ar = replyCount;
        }
        ar += "/";
        if (clickCount.Equals("") || clickCount.Equals(DBNull.Value))
        {
            ar += "0";
        }
        else
        {
            ar += clickCount;
        }
        
        
        return ar;
    }
    /// <summary>
    /// 取得版块的版主
    /// </summary>
    /// <param name="secId"></param>
    /// <returns></returns>
    protected string getSecMst(string secId)
    {
        string m = "";
        int secNo;
        // If parsing fails, secNo stays 0 and that value is used in the filter.
        int.TryParse(secId, out secNo);
        DAL.bbsSecMaster bsm = new DAL.bbsSecMaster();
        DataTable dt = bsm.GetDetailedList("secId="+secNo).Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i <  dt.Rows.Count; i++)
            {
                // Each name is followed by a semicolon, so two moderators give "A;B;". With no
                // rows, a placeholder is shown instead.
                m = m + dt.Rows[i]["Name"].ToString() + ";";
            }
        }
        else
        {
            m = "[暂无]";
        }
        return m;
    }
    #endregion

    #region 页面事件
    protected void imbBack_Click(object sender, ImageClickEventArgs e)
    {
        Response.Redirect("BBSIndex.aspx");
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        
    }
    protected void imbAddTop_Click(object sender, ImageClickEventArgs e)
    {
        if (Session["secId"] != null)
        {
            // Nothing happens when no section is in the session.
            Response.Redirect("BBSAddTopic.aspx");
        }
    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        if (Session["secId"] != null)
        {
            // The key of the row being edited is passed as topId, which sends the user to the
            // add-topic page with an existing topic.
            string id = GridView1.DataKeys[e.NewEditIndex].Value.ToString();
            Response.Redirect("BBSAddTopic.aspx?topId=" + id);
        }
    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (Session["secId"] != null)
        {
            DAL.bbsTopic myTopic = new DAL.bbsTopic();

            // The data key is parsed as an int. If Delete returns 0, there is no message and no
            // redirect. On success, the list is reloaded by a redirect.
            int id = int.Parse(GridView1.DataKeys[e.RowIndex].Value.ToString());
            if (myTopic.Delete(id) > 0)
            {
                MyBind.WriteScript.Mesg(Response, "删除成功！");
                Response.Redirect("BBSListView.aspx");
            }
        }
    }
    #endregion
}
