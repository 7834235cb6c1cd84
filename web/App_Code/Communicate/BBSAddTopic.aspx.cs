/*
 * Serves the form for writing a new forum topic, or for editing the one named by the topId query
 * value. Page_Load turns away visitors without a session. For an edit it also sends away anyone
 * who is neither the topic's author nor holds the forum right, and on first load it shows only the
 * matching button and fills in the stored title and body. Both save handlers write the topic and
 * then one attachment row per file name in the session list. They report success and move to the
 * list only if every write succeeded, and they empty the list either way.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// Communicate_BBSAddTopic 的摘要说明。
/// </summary>
public class Communicate_BBSAddTopic : System.Web.UI.Page
{
	protected HtmlInputHidden HtmlEditor1_HtmlEditorContent;
	protected HtmlImage Img1;
	protected Label lblTit;
	protected Label lblErrorMsg;
	protected HtmlInputText txTitle;
	protected DotNetTextBox.WebEditor WebEditor1;
	protected HtmlInputSubmit Submit1;
	protected Button Button1;
	protected Button btnReset;
	protected HtmlForm form1;
	
	public static string src="";
	//附件列表按会话分开保存，各用户互不相干
	public System.Collections.ArrayList files{get{if(Session["bbsFiles"]==null)Session["bbsFiles"]=new System.Collections.ArrayList();return (System.Collections.ArrayList)Session["bbsFiles"];}}

	protected void Page_Load(object sender, System.EventArgs e)
	{
		if(Session["UserName"]==null)
		{
			Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
			// Ending the response stops the rest of the page from running without a user.
			Response.End();
		}
		//只有作者或论坛管理员可以修改帖子
		if(Request["topId"]!=null)
		{
			Model.bbsTopic own = new DAL.bbsTopic().GetModel(int.Parse(Request["topId"].ToString().Trim()));
			Sqlselete chk = new Sqlselete();
			// The author check compares user ids as strings. Anyone else passes only when
			// selectPower returns "1" for "bbs", and a topId with no stored topic passes as well.
			if(own!=null&&own.userId.ToString()!=chk.SelectEmpByUserName(Session["UserName"].ToString())&&chk.selectPower(Session["UserName"].ToString(),"bbs")!="1")
				Response.Redirect("../Info/remind.aspx?action=1");
		}

		if(!IsPostBack)
		{
			if(Request["topId"]!=null)
			{
				//如果要修改帖子，则隐藏掉保存按钮
				Submit1.Visible=false;

				DAL.bbsTopic dal = new DAL.bbsTopic();
				//得到帖子id
				int tpcId = int.Parse(Request["topId"].ToString().Trim());
				Model.bbsTopic mod = dal.GetModel(tpcId);
			
				txTitle.Value=mod.title;
				WebEditor1.Text = mod.content;
			}
			
			else  //否则是添加帖子
			{
				//隐藏修改按钮
				Button1.Visible=false;
			}
		}
	}

	#region "添加帖子"
	protected void Submit1_ServerClick(object sender, System.EventArgs e)
	{
		if(Session["secId"]!=null&&Session["UserName"]!=null)
		{
			if(txTitle.Value.Trim()==""||WebEditor1.Text.Trim()=="")
			{
				lblErrorMsg.Text="请填写完整信息!";
				return;
			}
			DAL.bbsTopic dal = new DAL.bbsTopic();
			Model.bbsTopic mod = new Model.bbsTopic();

			mod.title = txTitle.Value.Trim();
			mod.content = WebEditor1.Text;

			string userName = Session["UserName"].ToString();
			//获取用户ID
			Sqlselete sqls = new Sqlselete();
			mod.userId = int.Parse(sqls.SelectEmpByUserName(userName));

			string secId = Session["secId"].ToString();
			//获取版块id
			mod.secId = int.Parse(secId);
			mod.sendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			mod.flag = 0;

			// AddNoReply's return is taken as the new topic id. A value above zero counts as
			// success and is used to tie the attachments to the topic.
			int tpcId = dal.AddNoReply(mod);
			//保存附件到附件表类中
			DAL.bbsTAttachment dalAtt = new DAL.bbsTAttachment();
			// One model is reused for every attachment, and only fileUrl changes between the Add
			// calls.
			Model.bbsTAttachment modAtt = new Model.bbsTAttachment();
			modAtt.tpcId = tpcId;
			bool DoSuccesful = tpcId>0;
			for(int i=0; i<files.Count;i++)
			{
				modAtt.fileUrl = files[i].ToString();
				int result = dalAtt.Add(modAtt);
				if(result <=0)
					DoSuccesful = false;
			}
			// If any write failed, no message is shown and the page stays where it is.
			if(DoSuccesful)
			{	
				MyBind.WriteScript.Mesg(Response, "保存成功");
				MyBind.WriteScript.ChangeLoca(Response, "BBSListView.aspx");
			}
			// The list is emptied even after a failure, so its file names aren't carried into the
			// next save.
			files.Clear(); 
			
		}

	}
	#endregion

	#region "修改帖子"
	protected void Button1_Click(object sender, System.EventArgs e)
	{
		// An edit needs a forum section in the session and a topic id in the request.
		if(Session["secId"]!=null&&Request["topId"]!=null)
		{
			DAL.bbsTopic dal = new DAL.bbsTopic();
			//得到帖子id
			int tpcId = int.Parse(Request["topId"].ToString().Trim());
			Model.bbsTopic mod = new Model.bbsTopic();
			//将编辑器中的信息添加到相应字段中
			mod.id = tpcId;
			mod.title = txTitle.Value;
			mod.content = WebEditor1.Text;
			// An update result above zero counts as success. Attachments are added on top of the
			// ones the topic already had.
			int updateResult = dal.UpdateNoReply(mod);
			
			DAL.bbsTAttachment dalAtt = new DAL.bbsTAttachment();
			Model.bbsTAttachment modAtt = new Model.bbsTAttachment();
			modAtt.tpcId = tpcId;
			bool DoSuccesful = updateResult>0;
			for(int i=0; i<files.Count;i++)
			{
				modAtt.fileUrl = files[i].ToString();
				int result = dalAtt.Add(modAtt);
				if(result <=0 )
					DoSuccesful = false;
			}
			if(DoSuccesful)
			{	
				MyBind.WriteScript.Mesg(Response, "修改成功");
				MyBind.WriteScript.ChangeLoca(Response, "BBSListView.aspx");
			}
			files.Clear(); 
			
		}			
	}
	#endregion

	protected void btnReset_Click(object sender, System.EventArgs e)
	{
		// Only the two fields are cleared. The session's attachment list is left as it is.
		txTitle.Value = "";
		WebEditor1.Text = "";
	}
}
