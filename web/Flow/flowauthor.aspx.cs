/*
 * Shows one workflow document to the approver who currently holds it, with its attachments,
 * approval history and countersign state, and lets that approver forward it, finish it or reject
 * it. Page_Load checks the session, binds the branch and employee pickers only on first load, and
 * calls BindDetails on every request. BindDetails treats the last step row as the pending step: it
 * stores that step's id and assignee in fields that btnGo_Click and btnBack_Click read in the same
 * request. Forwarding first writes countersign rows that share one relation key, then the next
 * step row. Finishing updates the flow end instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;
public partial class Flow_flowauthor : System.Web.UI.Page
{
    /// <summary>
    /// These public fields hold the text and HTML fragments that BindDetails builds for the page to
    /// output. They start empty on each request, and att and authorInfo are only ever appended to.
    /// </summary>
    public string title="";
    public string name = "";
    public string time = "";
    public string isUrgent = "";
    public string timeLimit = "";
    public string att = "";
    public string content = "";
    public string hqState = "";
    public string authorInfo = "";
    public string typeid = "";
    public string typedesc="";
    /// <summary>
    /// These are private per-request values set in BindDetails. id is the pending step's row id,
    /// and approver is that step's assignee username; both button handlers depend on them.
    /// </summary>
    private string flowid="";
    private string id="";
    private string approver = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            // Response.End stops the request here, so nothing below runs for a visitor who is not
            // logged in.
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        if (!this.Page.IsPostBack)
        {
             // BindBranch must run before the two handlers, because both read SelectedItem of the
             // lists it binds; if the branch list is empty, SelectedItem is null.
             BindBranch();
            lstBranch_SelectedIndexChanged(null, null);
            lstEmployeeHq_SelectedIndexChanged(null,null);
        }
        // This runs on postbacks too, because flowid, id and approver are plain fields that are
        // lost between requests, and the click handlers run after Page_Load and need them.
        BindDetails();
       
    }

    protected void BindDetails()
    {
        string username="";
        // The flow id comes only from the query string; if the flowid parameter is absent, calling
        // ToString on null throws.
        flowid = Request.QueryString["flowid"].ToString();
        //查询待审批文档的详细内容
        Sqlselete selete = new Sqlselete();

        SqlDataReader reader = selete.selectFlowDocDetailWithID(flowid);
        // If the reader returns several rows, the last row wins for the single-value fields, but
        // att keeps links from every row.
        while (reader.Read())
        {
            title = reader["title"].ToString();
            name = reader["branch"].ToString()+" "+reader["name"].ToString();
            time = reader["pubdate"].ToString();
            typeid = reader["typeid"].ToString();
            username = reader["username"].ToString();
            // selectTypeDesc returns nothing and sets the typedesc field as a side effect.
            selectTypeDesc(typeid);
            // timemark selects which dates are shown: 0 shows none, 1 the start, 2 the end, 3
            // both. Any other value leaves timeLimit empty.
            string timei = reader["timemark"].ToString().Trim();
            if (timei == "0")
            {
                timeLimit = " ";
            }
            if (timei == "1")
            {
                timeLimit = "起始时间：" + reader["startime"].ToString();
            }
            if (timei == "2")
            {
                timeLimit = "终止时间：" + reader["endtime"].ToString();
            }
            if (timei == "3")
            {
                timeLimit = "起始时间：" + reader["startime"].ToString() + "&nbsp;&nbsp;终止时间：" + reader["endtime"].ToString();
            }
            // The codes 1 and 2 map to the two urgent labels; every other value, including an
            // empty one, gets the ordinary label.
            isUrgent = reader["isurgent"].ToString().Trim();
            if (isUrgent == "1")
            {
                isUrgent = "紧急";
            }
            else if (isUrgent == "2")
            {
                isUrgent = "需速办";
            }
            else
            {
                isUrgent = "一般";
            }
            string filename = reader["attachment"].ToString().Trim();
            if (Directory.Exists(Server.MapPath("..\\upfiles\\flowFiles\\" + username + "\\" + filename)))
            {
            string[] files = Directory.GetFiles(Server.MapPath("..\\upfiles\\flowFiles\\" + username + "\\" + filename));
            for (int j = 0; j < files.Length; j++)
            {
                if (files[j] != "")
                {
                    att = att + Path.GetFileName(files[j]) + " <a href=\\upfiles\\flowFiles\\" + username + "\\" + filename + "\\" + Path.GetFileName(files[j]) + " >下载</a> <br/>";
                }
                
            }
            }
            content = reader["content"].ToString();
            
        }
        reader.Close();
        //查询审批历史
        DataSet authorList = selete.selectFlowStepDetailWithID(flowid);
        // This checks only that a table exists. The last history row is read as the pending step.
        if (authorList.Tables.Count != 0)
        {
            //处理会签
            string huiqian = "yes";
            // An empty hqStepRelation on the pending step means no countersign was requested for
            // it.
            string hq = Convert.ToString(authorList.Tables[0].Rows[authorList.Tables[0].Rows.Count - 1]["hqStepRelation"]);
            string hqType = authorList.Tables[0].Rows[authorList.Tables[0].Rows.Count - 1]["hqType"].ToString().Trim();


            if (hq != "")
            {
                DataSet HqList = selete.selectFlowHqDetailWithID(hq);
                // The countersign counts as complete only if every countersigner row has a
                // non-empty hqTitle; a single empty title switches huiqian to "not".
                for (int j = 0; j < HqList.Tables[0].Rows.Count; j++)
                {
                    if (HqList.Tables[0].Rows[j]["hqTitle"].ToString() == "")
                    {
                        huiqian = "not";
                    }
                }
                // hqType 1 (forced) with open countersigns disables both approve and reject.
                // hqType 0 (free) never blocks. Any other hqType writes no header, but the signer
                // lines below are still added.
                if (hqType == "1" && huiqian == "yes")
                {
                    hqState = "会签类型：强制会签<br/>会签进度：已完成<br/>当前状态：可进行审批<br/>";
                }else if (hqType == "1" && huiqian == "not")
                {
                    hqState = "会签类型：强制会签<br/>会签进度：未完成<br/>当前状态：需等待会签完成后进行审批<br/>";
                    btnGo.Enabled = false;
                    btnBack.Enabled = false;
                }else if(hqType == "0" && huiqian == "yes")
                {
                    hqState = "会签类型：自由会签<br/>会签进度：已完成<br/>当前状态：可进行审批<br/>";
                }else if(hqType == "0" && huiqian == "not")
                {
                    hqState = "会签类型：自由会签<br/>会签进度：未完成<br/>当前状态：可进行审批<br/>";
                }

                // Titles and contents are HTML-encoded; branch, name and time are inserted as they
                // are.
                for (int j = 0; j < HqList.Tables[0].Rows.Count; j++)
                {
                    hqState = hqState + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签人：" + HqList.Tables[0].Rows[j]["branch"].ToString()+" "+HqList.Tables[0].Rows[j]["name"].ToString() + "<br />";
                    hqState = hqState + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签时间：" + HqList.Tables[0].Rows[j]["hqTime"].ToString() + "<br />";
                    hqState = hqState + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签标题：" + HttpUtility.HtmlEncode(HqList.Tables[0].Rows[j]["hqTitle"].ToString()) + "<br />";
                    hqState = hqState + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签内容：" + HttpUtility.HtmlEncode(HqList.Tables[0].Rows[j]["hqContent"].ToString()) + "<br />";
                    hqState = hqState + " <hr style='border:1px dashed Gray; height:1px'>";
                }
            }
            else
            {
                hqState = hqState + "无会签";
            }
            // Every row except the last is rendered as a finished step. The last row only sets the
            // rejection notice, id and approver.
            for (int i = 0; i < authorList.Tables[0].Rows.Count; i++)
            {
                if (i == authorList.Tables[0].Rows.Count - 1)
                {
                    // Status 2 on the pending step means the flow was rejected; the reason is
                    // fetched separately through selectBackReason.
                    if (authorList.Tables[0].Rows[i]["status"].ToString().Trim() == "2")
                    {
                        authorInfo = authorInfo + "<span style='color:red'>申请被驳回！驳回原因:<br />" + HttpUtility.HtmlEncode(selete.selectBackReason(flowid)) + "</span>";
                    }
                    id = authorList.Tables[0].Rows[i]["id"].ToString();
                    approver = authorList.Tables[0].Rows[i]["username"].ToString().Trim();
                }
                else
                {
                    authorInfo = authorInfo + "审批人：" + authorList.Tables[0].Rows[i]["branch"].ToString()+" "+authorList.Tables[0].Rows[i]["name"].ToString() + "<br />";
                    authorInfo = authorInfo + "审批时间：" + authorList.Tables[0].Rows[i]["time"].ToString() + "<br />";
                    authorInfo = authorInfo + "审批结果：" + HttpUtility.HtmlEncode(authorList.Tables[0].Rows[i]["result"].ToString()) + "<br />";
                    authorInfo = authorInfo + "审批内容：" + HttpUtility.HtmlEncode(authorList.Tables[0].Rows[i]["content"].ToString()) + "<br /><br />";
                    //处理会签
                    hq = authorList.Tables[0].Rows[i]["hqStepRelation"].ToString();
                    if (hq != "")
                    {
                        authorInfo += "<b>会签列表：</b>↓↓↓<br /><hr style='border:1px dashed  Gray; height:1px'>";
                        DataSet HqList = selete.selectHuiqianCotent(hq);
                        for (int j = 0; j < HqList.Tables[0].Rows.Count; j++)
                        {
                            authorInfo = authorInfo + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签人：" + HqList.Tables[0].Rows[j]["branch"].ToString()+" "+HqList.Tables[0].Rows[j]["name"].ToString() + "<br />";
                            authorInfo = authorInfo + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签时间：" + HqList.Tables[0].Rows[j]["hqTime"].ToString() + "<br />";
                            authorInfo = authorInfo + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签标题：" + HttpUtility.HtmlEncode(HqList.Tables[0].Rows[j]["hqTitle"].ToString()) + "<br />";
                            authorInfo = authorInfo + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;会签内容：" + HttpUtility.HtmlEncode(HqList.Tables[0].Rows[j]["hqContent"].ToString()) + "<br />";
                            authorInfo = authorInfo + " <hr style='border:1px dashed Gray; height:1px'>";
                        }
                    }
                    authorInfo = authorInfo + " <hr style='border:1px solid Gray; height:1px'>";//华丽的分割线
                }
            }
            
        }
    }
    /// <summary>
    /// The same branch table feeds both the next-step picker and the countersign picker; the text
    /// is the branch name and the value is codeid.
    /// </summary>
    protected void BindBranch()
    {
        //获取部门信息
        Sqlselete MyResult = new Sqlselete();
        DataSet branch = MyResult.selectBranch();
        if (branch.Tables.Count != 0)
        {
            lstBranch.DataSource = branch.Tables[0];
            lstBranchHq.DataSource = branch.Tables[0];
            lstBranch.DataTextField = "branch";
            lstBranch.DataValueField = "codeid";
            
            lstBranchHq.DataTextField = "branch";
            lstBranchHq.DataValueField = "codeid";
            lstBranch.DataBind();
            lstBranchHq.DataBind();
        }     
    }
    /// <summary>
    /// btnGo_Click branches on chkIsEnd.Checked. When checked, the next-person pickers are disabled
    /// because no next step will be created.
    /// </summary>
    protected void chkIsEnd_CheckedChanged(object sender, EventArgs e)
    {
        if (chkIsEnd.Checked)
        {
            lstBranch.Enabled = false;
            lstEmployee.Enabled = false;
            btnGo.Text = "完成流程";
        }
        else
        {
            lstBranch.Enabled = true;
            lstEmployee.Enabled = true;
            btnGo.Text = "向下流转";
        }
    }
    /// <summary>
    /// This refills lstEmployee for the chosen branch. Each item's value is the username that is
    /// saved as the next assignee, and its text is the display name.
    /// </summary>
    protected void lstBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lstEmployee.Items.Clear();
        string branchID = lstBranch.SelectedItem.Value;
        Sqlselete MyResult = new Sqlselete();
        DataSet Name = MyResult.selectName(branchID);
        if (Name.Tables.Count != 0)
        {
            lstEmployee.DataSource = Name.Tables[0];
            lstEmployee.DataTextField = "name";
            lstEmployee.DataValueField = "username";
            lstEmployee.DataBind();
        }
    }

    protected void btnGo_Click(object sender, EventArgs e)//提交
    {
        // Only the assignee of the pending step may act. Response.Redirect(url) ends the response,
        // so the code below does not run for anyone else.
        if (approver != Session["UserName"].ToString())
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        // Both the approval title and the note are required on either path.
        if ((txtAuthor.Text.Trim() == "") || (txtNote.Text.Trim() == ""))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('审批标题和审批意见都需填写！')</script>");
        }
        else
        {
            //指派人后确认
            if (!chkIsEnd.Checked)
            {
                // For a list control, Text is the selected value, so this is empty when no
                // employee is selected.
                if (lstEmployee.Text.Trim() == "")
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请选择下一流转人员！')</script>");
                    return;
                }
                string thisauthorInfo = txtAuthor.Text.Trim();
                string thispassState = txtNote.Text.Trim();
                // The title is rejected at 50 characters or more, so at most 49 are accepted.
                if (thisauthorInfo.Length >= 50)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('标题长度不能超过50个汉字，请修改！')</script>");
                    return;
                }
                DateTime thisauthorTime = System.DateTime.Now;
                string newusername = lstEmployee.SelectedValue;
                string newname = lstEmployee.SelectedItem.Text;
                string newbranchname = lstBranch.SelectedItem.Text;
                // The relation key is the current user name followed by a 14-digit timestamp. It
                // stays empty when no countersigners were added, which BindDetails later reads as
                // no countersign.
                string hqrelation = lstHq.Items.Count == 0 ? "" : Session["username"].ToString() + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                string hqType;
                // 1 marks a forced countersign that blocks approval until it is done; 0 marks a
                // free one. These are the values BindDetails checks.
                if (RadioQzHq.Checked)
                {
                    hqType = "1";
                }
                else
                {
                    hqType = "0";
                }
                //保存强制会签或自由会签

                SqlInsert insert = new SqlInsert();
                if (lstHq.Items.Count != 0)
                {
                    // One row is written per list item, all under the same key. If any insert
                    // fails, the method returns before the step is saved.
                    for (int i = 0; i < lstHq.Items.Count; i++)
                    {
                        bool isInsert = insert.InsertFlowHq(hqrelation, lstHq.Items[i].Value);
                        if (!isInsert)
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败，请重试或联系管理员')</script>");
                            return;
                        }
                    }
                }


                //保存审批信息，推进至下一步骤
                bool isok = insert.insertFlowNext(id, thisauthorInfo, thispassState, flowid, title, thisauthorTime, newusername, newname, newbranchname,hqrelation,hqType);
                // insertFlowNext receives the pending step id and the new assignee's username,
                // name and branch. On success, the client script alerts and moves to
                // authored.aspx.
                if (isok)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交成功！');self.location.href='authored.aspx'</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败，请重试或联系管理员')</script>");
                    return;
                }
            }


            //指派人部分结束。

            if (chkIsEnd.Checked)
            {
                // This path and the one above are both guarded by chkIsEnd.Checked, so only one of
                // them runs per click.
                string thisauthorInfo = txtAuthor.Text.Trim();
                string thispassState = txtNote.Text.Trim();
                DateTime thisauthorTime = System.DateTime.Now;
                SqlUpdate update = new SqlUpdate();
                // Instead of creating a step, this closes both the pending step id and the flow.
                bool isOver = update.updateFlowEnd(id, flowid, thisauthorTime, thisauthorInfo, thispassState);
                if (isOver)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交成功！');self.location.href='authored.aspx'</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败，请重试或联系管理员')</script>");
                }

            }
            //提交一步结束，保存审批信息，结束此流程或推进到下一步骤————
        }
    }
    protected void btnBack_Click(object sender, EventArgs e)//驳回
    {
        // This uses the same assignee check as btnGo_Click.
        if (approver != Session["UserName"].ToString())
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        if ((txtAuthor.Text.Trim() == "") || (txtNote.Text.Trim() == ""))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('审批标题和审批意见都需填写！')</script>");
        }
        else
        {
            //保存驳回内容，本流程标记为驳回

            string reason = "驳回结果:" + txtAuthor.Text.Trim() + "驳回原因:" + txtNote.Text.Trim();
            // This local variable hides the field but reads the same query-string value.
            string flowid = Request.QueryString["flowid"].ToString();
            SqlUpdate update = new SqlUpdate();
            bool LockFlow = update.updateFlowBack(flowid, reason);
            if (LockFlow)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('驳回成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('驳回失败，请重试或联系管理员')</script>");
            }

        }
    }
    /// <summary>
    /// 获取事务类型内容
    /// </summary>
    /// <param name="typeID">事务类型编号</param>
    protected void selectTypeDesc(string typeID)
    {
        // This returns the first row's TypeDesc, or an empty string when the query returns no
        // table.
        string desc = "";
        Sqlselete selete = new Sqlselete();
        DataSet TypeInfo = selete.selectFlowTypeContent(typeID);
        if (TypeInfo.Tables.Count != 0)
        {
            desc = Convert.ToString(TypeInfo.Tables[0].Rows[0]["TypeDesc"]);
        }
        typedesc=desc;
    }

    protected void btnHqAdd_Click(object sender, EventArgs e)
    {
        // The value is the countersigner's username, and the text is branch/name. Adding the same
        // person twice creates two items, and btnGo_Click then inserts two rows.
        ListItem newitem = new ListItem();
        newitem.Value = lstEmployeeHq.SelectedValue;
        newitem.Text = lstBranchHq.SelectedItem.Text + "/"+lstEmployeeHq.SelectedItem.Text;
        lstHq.Items.Add(newitem);
    }

    protected void btnHqClear_Click(object sender, EventArgs e)
    {
        // Clearing the list makes btnGo_Click use an empty relation key, meaning no countersign.
        lstHq.Items.Clear();
    }
    /// <summary>
    /// Despite its name, this fills lstEmployeeHq from the branch selected in lstBranchHq, the same
    /// as lstBranchHq_SelectedIndexChanged. Page_Load calls it for the initial fill.
    /// </summary>
    protected void lstEmployeeHq_SelectedIndexChanged(object sender, EventArgs e)
    {
        lstEmployeeHq.Items.Clear();
        lstEmployeeHq.Items.Clear();
        string branchID = lstBranchHq.SelectedItem.Value;
        Sqlselete MyResult = new Sqlselete();
        DataSet Name = MyResult.selectName(branchID);
        if (Name.Tables.Count != 0)
        {

            lstEmployeeHq.DataSource = Name.Tables[0];
            lstEmployeeHq.DataTextField = "name";
            lstEmployeeHq.DataValueField = "username";
            lstEmployeeHq.DataBind();


        }
        

    }
    protected void lstBranchHq_SelectedIndexChanged(object sender, EventArgs e)
    {
        // This refills the countersign employee list whenever the countersign branch changes.
        lstEmployeeHq.Items.Clear();
        string branchID = lstBranchHq.SelectedItem.Value;
        Sqlselete MyResult = new Sqlselete();
        DataSet Name = MyResult.selectName(branchID);
        if (Name.Tables.Count != 0)
        {
            lstEmployeeHq.DataSource = Name.Tables[0];
            lstEmployeeHq.DataTextField = "name";
            lstEmployeeHq.DataValueField = "username";
            lstEmployeeHq.DataBind();
        }
    }
    protected void btnAddHq_Click(object sender, EventArgs e)
    {
        // This only makes Panel1 visible.
        Panel1.Visible = true;
    }

}
