/*
 * Lets a signed-in user create or edit a forum section, with a name, a description and a category.
 * Page_Load rejects visitors who are not logged in and fills the category list. When an id is in
 * the query string, it also loads that section and keeps its id, original name and category in
 * ViewState. imbSave_Click reads those ViewState values to choose between an update and an insert,
 * and DropDownList1_SelectedIndexChanged keeps the chosen category in ViewState.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// Communicate_BBS 的摘要说明。
/// </summary>
public class Communicate_BBS : System.Web.UI.Page
{
	protected HtmlImage Img1;
	protected Label lblTit;
	protected Label lblMsg;
	protected TextBox txtName;
	protected DropDownList DropDownList1;
	protected Button btnAddCat;
	protected TextBox txtDepict;
	protected ImageButton imbSave;
	protected ImageButton imbBack;
	protected HtmlForm form1;

	protected void Page_Load(object sender, System.EventArgs e)
	{
		if(Session["UserName"]==null)
		{
			Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
			// Response.End stops the page here, so a visitor who is not logged in gets only the
			// alert and redirect script.
			Response.End();
		}

		if(!IsPostBack)
		{
			bindDList();

			if(Request.QueryString["id"]!=null)
			{
				// The id must be an integer, because int.Parse throws on any other text.
				String secId = Request.QueryString["id"];

				DAL.bbsSection dal = new DAL.bbsSection(); //将实例化的dal变量指向bbSection表
				Model.bbsSection mod = dal.GetModel(int.Parse(secId)); //调用数据访问层dal中的GetModel方法

				txtName.Text = mod.name;
				txtDepict.Text = mod.depict;
				String cataId = mod.cataId.ToString();

				//防止非法操作
				this.ViewState["id"] = mod.id;
				//存储修改前的名字
				this.ViewState["originallyName"] = mod.name;
				//存储版块所属的类别
				this.ViewState["cataId"] = cataId;

				// Selects the list item whose value matches the section's stored category id; this
				// relies on bindDList having already filled the list.
				ListItem li = DropDownList1.Items.FindByValue(cataId);
				int itemIndex = DropDownList1.Items.IndexOf(li);
				DropDownList1.SelectedIndex = itemIndex;
			
			}
		}
	}

	/// <summary>
	/// 绑定下拉列表(所属类别)
	/// </summary>
	protected void bindDList()
	{
		DAL.bbsCatalog dal_Cata = new DAL.bbsCatalog();
		//调用dal_Cata方法中的GetList方法，创建一个虚拟表dt_Cata
		DataTable dt_cata = dal_Cata.GetList("").Tables[0];
		DropDownList1.DataSource = dt_cata;
		DropDownList1.DataTextField = "name";
		DropDownList1.DataValueField = "id";
		DropDownList1.DataBind();
		// A ListItem created with only Text uses that text as its value. It is inserted at index 0
		// after DataBind so the bind does not replace it, and the selection handler ignores index
		// 0.
		ListItem li = new ListItem();
		li.Text = "--请选择所属类别--";
		DropDownList1.Items.Insert(0,li);

	}

	protected void imbBack_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		this.Response.Redirect("BBSSecList.aspx");
	}

	protected void imbSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		DAL.bbsSection dal = new DAL.bbsSection();
		string secName = txtName.Text.Trim();
		string secDepict = txtDepict.Text.Trim();
		Model.bbsSection mod = new Model.bbsSection();
		//判断输入的名称是否为空
		if(secName.Equals(""))
		{	
			lblMsg.Text = "类名不能为空！";
			return;
		}
		//如果这个版块的id存在，则该操作为修改操作
		if(this.ViewState["id"]!=null)
		{
			// When no category was kept in ViewState, the update saves category id 0.
			int cataId = 0;
			//如果类别id存在，则获取类别的id
			if(this.ViewState["cataId"]!=null)
			{
				cataId = int.Parse(this.ViewState["cataId"].ToString());
			}
			//获取版块的id
			int id = int.Parse(this.ViewState["id"].ToString());
			//获取版块修改前的名字
			string originallyName = this.ViewState["originallyName"].ToString();
			//如果该版块名称不存在，也就是说该名称没有被占用，
			//或者为了防止在修改中名字不变，即输入的名称等于修改之前的名称（版块名称不变）
			//则该版块可以修改
			if(!dal.Exists(secName)||(secName.Equals(originallyName)))
			{	
				mod.id = id;
				mod.name = secName;
				mod.depict = secDepict;
				mod.cataId = cataId;

				// Update reports success by returning a count greater than zero.
				if(dal.Update(mod)>0)
				{
					MyBind.WriteScript.Mesg(Response,"修改成功！");
					MyBind.WriteScript.ChangeLoca(Response,"BBSSecList.aspx");
				}
				else
					MyBind.WriteScript.Mesg(Response,"修改失败！");
			}
			else
				lblMsg.Text = "已存在同名的版块，请重新指定名称！";
				
		}
		else  //否则为添加操作
		{
			//如果类id别不存在，则添加时时必须指定类
			if(this.ViewState["cataId"]==null)
			{
				lblMsg.Text = "请选择类别！";
				return;
			}
			int cataId = int.Parse(this.ViewState["cataId"].ToString());
			//如果没有存在同名的版块，则可以添加
			if(!dal.Exists(secName))	
			{
				mod.name = secName;
				mod.depict = secDepict;
				mod.cataId = cataId;

				if(dal.Add(mod)>0)
				{
					MyBind.WriteScript.Mesg(Response,"添加成功！");
					MyBind.WriteScript.ChangeLoca(Response,"BBSSecList.aspx");
				}
				else
					MyBind.WriteScript.Mesg(Response,"添加失败！");
			}
			else
				lblMsg.Text = "已存在同名的版块，请重新指定名称！";
		}
	}

	protected void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		// Picking the placeholder at index 0 leaves the previously stored category unchanged.
		if(DropDownList1.SelectedIndex>0)
		{
			String cataId = DropDownList1.SelectedValue;
			this.ViewState["cataId"] = cataId;
		}
	}

	protected void btnAddCat_Click(object sender, System.EventArgs e)
	{
		Response.Redirect("BBSCatMangr.aspx?from=BBSSecMangr");
	}

}
