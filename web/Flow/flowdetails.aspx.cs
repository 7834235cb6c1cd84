/*
 * Loads one flow, chosen by the flowid query value, into public string fields for the page to
 * output: its header data, time limit, urgency label, attachment download links, type description
 * and an HTML history of approval steps with any huiqian entries under each step. While building
 * the history, it also checks that the session user is the sender, an approver or a huiqian
 * participant. Any other user is redirected to a reminder page. BindTypeDesc is called once for
 * each detail row to fill TypeDesc.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Flow_flowdetails : System.Web.UI.Page
{
    /// <summary>
    /// BindDetails fills these fields; they keep their empty defaults when the flow has no detail
    /// row.
    /// </summary>
    public string title = "";
    public string sendname = "";
    public string name = "";
    public string time = "";
    public string isUrgent = "";
    public string timeLimit = "";
    public string att = "";
    public string content = "";
    public string authorInfo = "";

    public string TypeID = "";
    public string TypeDesc = "";


    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            return;
        }
        BindDetails();
        
    }
    /// <summary>
    /// 载入详细信息(因为暂时不用判断是否完成)
    /// </summary>
    protected void BindDetails()
    {
        // These three are built by appending, so each one starts empty.
        this.authorInfo = "";
        this.TypeDesc = "";
        this.att = "";

        string username = Session["UserName"].ToString().Trim();
        // A request without flowid fails here, because the indexer returns null and ToString is
        // then called on it.
        string flowid = Request.QueryString["flowid"].ToString();
        Sqlselete selectDocDetail = new Sqlselete();
        SqlDataReader reader_detail = selectDocDetail.selectFlowDocDetailWithID(flowid);

        // Each row overwrites the header fields, so if several rows come back, the last one wins.
        while (reader_detail.Read())
        {
            this.title = reader_detail["title"].ToString();
            this.sendname = reader_detail["username"].ToString();
            this.name = reader_detail["branch"].ToString() + " " + reader_detail["name"].ToString();
            this.time = reader_detail["pubdate"].ToString();
            this.TypeID = reader_detail["TypeID"].ToString();
            this.TypeDesc = BindTypeDesc(TypeID);


            // timemark picks the dates to show: 0 blanks the line, 1 shows the start time, 2 the
            // end time and 3 both. Any other value leaves timeLimit as it was.
            string timemark = reader_detail["timemark"].ToString().Trim();
            if (timemark == "0")
            {
                this.timeLimit = " ";
            }
            if (timemark == "1")
            {
                this.timeLimit = "起始时间：" + reader_detail["startime"].ToString();
            }
            if (timemark == "2")
            {
                this.timeLimit = "终止时间：" + reader_detail["endtime"].ToString();
            }
            if (timemark == "3")
            {
                this.timeLimit = "起始时间：" + reader_detail["startime"].ToString() +"&nbsp;&nbsp;终止时间：" + reader_detail["endtime"].ToString();
            }
            // isurgent values 1 and 2 get their own labels, and every other value, including an
            // empty one, gets the default label.
            this.isUrgent = reader_detail["isurgent"].ToString().Trim();
            if (this.isUrgent == "1")
            {
                this.isUrgent = "紧急";
            }
            else if (this.isUrgent == "2")
            {
                this.isUrgent = "需速办";
            }
            else
            {
                this.isUrgent = "一般";
            }
            string attachment = reader_detail["attachment"].ToString().Trim();
            // The attachment folder is upfiles/flowFiles, then the sender's user name, then the
            // attachment column. Each file in it adds its name and a download link to att, and a
            // missing folder leaves att empty.
            if (System.IO.Directory.Exists(Server.MapPath("..\\upfiles\\flowFiles\\" + sendname + "\\" + attachment)))
            {
                string[] spath = System.IO.Directory.GetFiles(Server.MapPath("..\\upfiles\\flowFiles\\" + sendname + "\\" + attachment));
                for (int i = 0; i < spath.Length; i++)
                {
                    if (spath[i] != "")
                    {
                        this.att = this.att + System.IO.Path.GetFileName(spath[i]) + " <a href=..\\upfiles\\flowFiles\\" + sendname + "\\" + attachment + "\\" + System.IO.Path.GetFileName(spath[i]) + " >下载</a> <br/>";
                    }
                }
            }

            this.content = reader_detail["content"].ToString();
        }
        reader_detail.Close();
        // Access starts from the sender check. Both sides are trimmed, so a stored name with
        // trailing spaces still matches.
        bool allowed = this.sendname.Trim() == username;

        #region 加入流程步骤信息

        DataSet ds_step = selectDocDetail.selectFlowStepDetailWithID(flowid);
        if (ds_step.Tables.Count != 0)
        {
            // Each step row adds its approver, time, encoded result and content, then a solid
            // rule. A table with no rows means the flow was sent back, which the else branch
            // handles.
            if (ds_step.Tables[0].Rows.Count != 0)
            {
                for (int m = 0; m < ds_step.Tables[0].Rows.Count; m++)
                {
                    // Any approver on the flow also gains access.
                    allowed = allowed || ds_step.Tables[0].Rows[m]["username"].ToString().Trim() == username;
                    this.authorInfo = this.authorInfo + "审批人：" + ds_step.Tables[0].Rows[m]["branch"].ToString() + " " + ds_step.Tables[0].Rows[m]["name"] + "<br />";
                    this.authorInfo = this.authorInfo + "审批时间：" + ds_step.Tables[0].Rows[m]["time"].ToString() + "<br />";
                    this.authorInfo = this.authorInfo + "审批结果：" + HttpUtility.HtmlEncode(ds_step.Tables[0].Rows[m]["result"].ToString()) + "<br />";
                    this.authorInfo = this.authorInfo + "审批内容：" + HttpUtility.HtmlEncode(ds_step.Tables[0].Rows[m]["content"].ToString()) + "<br /><br />";
                    // Convert.ToString turns a DBNull relation into an empty string, so that
                    // step's huiqian block is skipped.
                    string hqStepRelation = System.Convert.ToString(ds_step.Tables[0].Rows[m]["hqStepRelation"]);
                    if (hqStepRelation != "")
                    {
                        authorInfo += "<b>会签列表：</b>↓↓↓<br /><hr style='border:1px dashed  Gray; height:1px'>";
                        DataSet dsHuiqianCotent = selectDocDetail.selectHuiqianCotent(hqStepRelation);
                        for (int k = 0; k < dsHuiqianCotent.Tables[0].Rows.Count; k++)
                        {
                            // Huiqian participants of any step gain access as well.
                            allowed = allowed || dsHuiqianCotent.Tables[0].Rows[k]["userName"].ToString().Trim() == username;
                            this.authorInfo = this.authorInfo + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签人：" + dsHuiqianCotent.Tables[0].Rows[k]["branch"].ToString() + " " + dsHuiqianCotent.Tables[0].Rows[k]["name"] + "<br />";
                            this.authorInfo = this.authorInfo + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签时间：" + dsHuiqianCotent.Tables[0].Rows[k]["hqTime"].ToString() + "<br />";
                            this.authorInfo = this.authorInfo + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签标题：" + HttpUtility.HtmlEncode(dsHuiqianCotent.Tables[0].Rows[k]["hqTitle"].ToString()) + "<br />";
                            this.authorInfo = this.authorInfo + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签内容：" + HttpUtility.HtmlEncode(dsHuiqianCotent.Tables[0].Rows[k]["hqContent"].ToString()) + "<br />";
                            authorInfo += " <hr style='border:1px dashed Gray; height:1px'>"; 
                        }
                    }
                    authorInfo += " <hr style='border:1px solid Gray; height:1px'>"; 
                } 
            }
            else
            { string backReason = selectDocDetail.selectBackReason(flowid);
            // With a table but no step rows, the whole history becomes the rejection reason,
            // encoded, from selectBackReason.
            authorInfo = "<span style='color:red'>"+"申请被驳回！驳回原因:"+HttpUtility.HtmlEncode(backReason)+"</span>";
             }
        }
        #endregion
        // Redirect ends the response, so a user without access never sees the fields filled above.
        if (!allowed)
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
    }
    /// <summary>
    /// Returns the first row's TypeDesc for the given type id, or an empty string when no table
    /// comes back. A DBNull value also becomes empty.
    /// </summary>
    public string BindTypeDesc(string typeID)
    {
        string TypeDesc = "";
        Sqlselete select = new Sqlselete();
        DataSet ds = select.selectFlowTypeContent(typeID);
        if (ds.Tables.Count != 0)
        {
            TypeDesc = System.Convert.ToString(ds.Tables[0].Rows[0]["TypeDesc"]);
        }
        return TypeDesc;
    }

}
