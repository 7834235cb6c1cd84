/*
 * Shows a workflow document and its full approval history to users who have rights to the moflow
 * module, and lets them reassign the pending step to another person. Page_Load checks the login
 * and module rights, rebuilds the details on every request, and binds the branch list only on
 * first load. btnReset_Click first reads the flow's isend flag and only reassigns an open flow.
 * After a successful update it calls BindDetails again, which is why that method clears its output
 * fields before appending to them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Data.SqlClient;
public partial class Flow_moflowdetails : System.Web.UI.Page
{
    public string title="";
    public string name = "";
    public string time = "";
    public string isUrgent = "";
    public string timeLimit = "";
    public string att = "";
    public string content = "";
    public string authorInfo = "";
    public string TypeID="";
    public string TypeDesc="";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        // Module rights are checked by code. Any exception from the check also sends the user to
        // the reminder page.
        string ModuleCode="moflow";
        string UserName = Session["username"].ToString();
        Sqlselete selete = new Sqlselete();
        
        try
        {
             bool isrole = selete.selectRolePowerForUser(UserName, ModuleCode);//定义一个名为isrole的bool类型变量，如果当前登录的用户有这个模块的权限则返回ture，否则返回false。
             if (!isrole)
             {
                 Response.Redirect("../Info/remind.aspx?action=1");
             }
            
        }        
    catch{
                Response.Redirect("../Info/remind.aspx?action=1");
    }

   

        // BindDetails runs on every request, before the pickers are bound on the first request.
        BindDetails();
        if (!IsPostBack)
        {
            BindBranch();
        }
     
    }
    protected void BindBranch()
    {
        //获取部门信息
        Sqlselete MyResult = new Sqlselete();
        DataSet branch = MyResult.selectBranch();
        if (branch.Tables.Count != 0)
        {
            lstBranch.DataSource = branch.Tables[0];
            lstBranch.DataTextField = "branch";
            lstBranch.DataValueField = "codeid";
            lstBranch.DataBind();
        }
        // The placeholder items go in after data binding, so they stay at index 0. lstEmployee
        // holds only its placeholder until a branch is chosen, and btnReset_Click recognises the
        // placeholder by its text.
        lstBranch.Items.Insert(0, "选择部门");
        lstEmployee.Items.Insert(0, "选择人员");


        
    }

    protected void BindDetails()
    {
        // These resets matter because btnReset_Click calls BindDetails a second time in the same
        // request, and authorInfo and att are built by appending.
        authorInfo = "";
        TypeDesc="";
        att = "";
        string userName = Session["UserName"].ToString().Trim();
        string flowid = Request.QueryString["flowid"].ToString();
        //查询待审批文档的详细内容
        Sqlselete selete = new Sqlselete();

        SqlDataReader reader = selete.selectFlowDocDetailWithID(flowid);
        while (reader.Read())
        {
            title = reader["title"].ToString();
            name = reader["branch"].ToString() + " " + reader["name"].ToString();
            time = reader["pubdate"].ToString();
            TypeID = reader["TypeID"].ToString();
            TypeDesc = BindTypeDesc(TypeID);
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
            // userName is overwritten with the submitter's username, so the attachment folder path
            // is upfiles/flowFiles/<submitter>/<attachment>/.
            userName = reader["username"].ToString();
            if (Directory.Exists(Server.MapPath("..\\upfiles\\flowFiles\\" + userName + "\\" + filename)))
            {
                string[] files = Directory.GetFiles(Server.MapPath("..\\upfiles\\flowFiles\\" + userName + "\\" + filename));
                for (int j = 0; j < files.Length; j++)
                {
                    if (files[j] != "")
                    {
                        att = att + Path.GetFileName(files[j]) + " <a href=\\upfiles\\flowFiles\\" + userName + "\\" + filename + "\\" + Path.GetFileName(files[j]) + " >下载</a> <br/>";
                    }

                }
            }
            content = reader["content"].ToString();
        }
        reader.Close();
        //查询审批历史
        DataSet authorList = selete.selectFlowStepDetailWithID(flowid);
        // Unlike the approver page, every history row is rendered, including the last one. When
        // there are no rows at all, the rejection reason is shown instead.
        if(authorList.Tables.Count!=0)
        {
        if(authorList.Tables[0].Rows.Count!=0)
        {
            for (int i = 0; i < authorList.Tables[0].Rows.Count; i++)
        {
            
            authorInfo = authorInfo + "审批人：" + authorList.Tables[0].Rows[i]["branch"].ToString()+" "+authorList.Tables[0].Rows[i]["name"].ToString() + "<br />";
            authorInfo = authorInfo + "审批时间：" + authorList.Tables[0].Rows[i]["time"].ToString()+"<br />";
            authorInfo = authorInfo + "审批结果：" + HttpUtility.HtmlEncode(authorList.Tables[0].Rows[i]["result"].ToString()) + "<br />";
            authorInfo = authorInfo + "审批内容：" + HttpUtility.HtmlEncode(authorList.Tables[0].Rows[i]["content"].ToString()) + "<br />";
            //处理会签
            string hq = Convert.ToString(authorList.Tables[0].Rows[i]["hqStepRelation"]);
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
        }else
        {
            string reason = selete.selectBackReason(flowid);
                authorInfo = "<span style='color:red'>申请被驳回！驳回原因:" + HttpUtility.HtmlEncode(reason) + "</span>";
        }
        }

        
    }
 
       /// <summary>
   /// 获取事务类型内容
   /// </summary>
    public string BindTypeDesc(string typeID)
    {
        string desc = "";
        Sqlselete selete = new Sqlselete();
        DataSet TypeInfo = selete.selectFlowTypeContent(typeID);
        if (TypeInfo.Tables.Count != 0)
        {
            desc = Convert.ToString(TypeInfo.Tables[0].Rows[0]["TypeDesc"]);
        }
        return desc;
    }
    protected void lstBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Clearing the list also removes the "选择人员" placeholder. Choosing the branch placeholder
        // passes its text as the value, because an item created from text alone uses that text as
        // its value.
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
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // This rejects an empty selection and the placeholder item.
        if (lstEmployee.SelectedValue == "" || lstEmployee.SelectedItem.Text=="选择人员")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请选择人员！');</script>");
        }
        else
        {
            string flowid = Request.QueryString["flowid"].ToString();
            Sqlselete selete = new Sqlselete();
            SqlDataReader reader = selete.selectFlowDocDetailWithID(flowid);
            string state = "";
            while (reader.Read())
            {
                // Only isend "0" (the flow is still open) allows reassignment; any other value,
                // including no row, is refused.
                state = reader["isend"].ToString();
            }
            reader.Close();
            if (state == "0")
            {
                SqlUpdate sqlUpdate = new SqlUpdate();
                // This four-argument updateFlowBack call reassigns the flow to the chosen
                // username, name and branch. BindDetails then re-renders the history on the same
                // request.
                bool result = sqlUpdate.updateFlowBack(Request.QueryString["flowid"], lstEmployee.SelectedValue, lstEmployee.SelectedItem.Text, lstBranch.SelectedItem.Text);
                if (result)
                {
                    BindDetails();
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('更新成功！');</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('更新失败，请重试或联系管理员！');</script>");
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('对不起，已经结束的工作流无法重新指派！');</script>");
            }
        
        }
    }     
}
