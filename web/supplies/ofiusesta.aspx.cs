/*
 * Manages office items grouped by category: a paged grid filtered by status (lstofi) and category
 * (lstofiCate), an add-item form (Panel1), a stop or start dialog (Panel2), and an add or rename
 * category dialog (Panel3). The dialogs pass state between postbacks through hidden fields and
 * label and button texts, which later click handlers read to choose their action. Data is bound
 * only on the first load, and after that each handler rebinds what it changed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlTypes;
using System.Data.SqlClient;

public partial class supplies_ofiusesta : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no session user, the request ends after the login redirect script, so the binding
        // below is not reached.
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
            return;
        }
        if (!IsPostBack)
        {
            // Categories must be bound first because ofiBind reads lstofiCate.SelectedValue, which
            // right after binding is the first category.
            ofiCateBind();
            ofiBind();
        }
    }
    protected void ofiBind()
    {
        string sign = lstofi.SelectedValue;
        string cateid = lstofiCate.SelectedValue;
        Sqlselete sqlselete = new Sqlselete();
        DataSet ds = sqlselete.selectOfiDetails(sign,cateid);
        if (ds.Tables.Count != 0)
        {
            grdOfiName.DataSource = ds.Tables[0];
            grdOfiName.DataBind();
        }
    }
    protected void ofiCateBind()
    {
        Sqlselete sqlselete = new Sqlselete();
        // The argument 2 goes to selectOfiCate as is. One table feeds both the filter list and the
        // add-form list, so they show the same categories.
        DataSet ds = sqlselete.selectOfiCate(2);
        if (ds.Tables.Count != 0)
        {
            //为上方的下拉框赋值，绑定时可以选择显示的办公用品种类
            lstofiCate.DataSource = ds.Tables[0];
            lstofiCate.DataTextField = "cateName";
            lstofiCate.DataValueField = "cateid";
            lstofiCate.DataBind();
            //为增加办公物品时，绑定的种类属性
            lstOficateName.DataSource = ds.Tables[0];
            lstOficateName.DataTextField = "cateName";
            lstOficateName.DataValueField = "cateid";
            lstOficateName.DataBind();

        }
    }
    protected void grdOfiName_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdOfiName.PageIndex = e.NewPageIndex;
        ofiBind();
    }
    /// <summary>
    /// Label1 text 停用日期, set when the status list value is "1", sends "0"; any other label sends
    /// "1". A date that Convert.ToDateTime rejects shows an alert and returns before the update.
    /// </summary>
    protected void btnofiStop_Click(object sender, EventArgs e)
    {
        string userName = Session["username"].ToString();
        DateTime stopTime;
        try
        {
            stopTime = Convert.ToDateTime(txtStopTime.Text);
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请检查日期格式！')</script>");
            return;
        }
        string stopReason = txtStopReason.Text;
        string ofiid = HiddenOfiid.Value.ToString();
        SqlUpdate sqlUpdate = new SqlUpdate();
        bool flag = false;
        if (Label1.Text == "停用日期")
        {
            flag = sqlUpdate.updateOfiStopOrStart(ofiid, stopTime, stopReason, userName, "0");
        }
        else
        {
            flag = sqlUpdate.updateOfiStopOrStart(ofiid, stopTime, stopReason, userName, "1");
        }
        if (flag == true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新状态成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新状态失败，请重试或联系管理员！')</script>");
        }
        Panel2.Visible = false;
        ofiBind();
    }
    protected void btnAddOfi_Click(object sender, EventArgs e)
    {
        // The new item goes into the category picked in lstOficateName, which may differ from the
        // category filtered in the grid.
        string ofiCateid = lstOficateName.SelectedValue;
        string ofiName = txtOfiName.Text;
        string ofiSerial = txtOfiSerial.Text.ToString();
        string ofiModel = txtOfiModel.Text.ToString();
        string ofiPara = txtOfiPara.Text.ToString();
        string ofiNote = txtOfiNote.Text;
        SqlInsert sqlInsert = new SqlInsert();
        bool flag = sqlInsert.insertOfiDetail(ofiName, ofiSerial, ofiModel, ofiPara, ofiNote, ofiCateid);
        if (flag == true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('增加成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('增加失败，请重试或联系管理员！')</script>");
        }
        Panel1.Visible = false;
        ofiBind();
    }
    protected void btnAddShow_Click(object sender, EventArgs e)
    {
        Panel1.Visible = true;
        Panel2.Visible = false;
        Panel3.Visible = false;
    }
    /// <summary>
    /// CommandArgument holds the item id and CommandName the item name; both are kept for
    /// btnofiStop_Click, and the label texts set here decide its update value.
    /// </summary>
    protected void btnStop_Command(object sender, CommandEventArgs e)
    {

        if (lstofi.SelectedValue == "1")
        {
            //点击停用事件，赋值
            HiddenOfiid.Value = e.CommandArgument.ToString();
            txtStopOfiName.Text = e.CommandName.ToString();
            Label1.Text = "停用日期";
            Label2.Text = "停用原因";
            Panel2.Visible = true;
        }
        else
        {
            HiddenOfiid.Value = e.CommandArgument.ToString();
            txtStopOfiName.Text = e.CommandName.ToString();
            Label1.Text = "启用日期";
            Label2.Text = "启用原因";
            Panel2.Visible = true;
        }
    }
    protected void btnStopBack_Click(object sender, EventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = false;
        Panel3.Visible = false;
    }
    protected void btnAddBack_Click(object sender, EventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = false;
        Panel3.Visible = false;
    }
    protected void lstofi_SelectedIndexChanged(object sender, EventArgs e)
    {
        ofiBind();
        Panel1.Visible = false;
        Panel2.Visible = false;
        Panel3.Visible = false;
    }
    protected void grdOfiName_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //更改状态名称条件，启用和停用完成不同状态显示的名称选择
        if (lstofi.SelectedValue == "1")
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cell 5 must hold the btnStop link button.
                LinkButton linkButton = (LinkButton)e.Row.Cells[5].FindControl("btnStop");
                linkButton.Text = "停用";
            }
        }
        else
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkButton linkButton = (LinkButton)e.Row.Cells[5].FindControl("btnStop");
                linkButton.Text = "启用";
            }
        }
    }
    protected void lstofiCate_SelectedIndexChanged(object sender, EventArgs e)
    {
        ofiBind();
        Panel1.Visible = false;
        Panel2.Visible = false;
        Panel3.Visible = false;
    }
    //新增办公物品类别
    protected void btnAddcate_Click(object sender, EventArgs e)
    {
        // Clears the name box. Hiddenoficateid may still hold an earlier id, but the 新增 caption
        // alone sends btnOfiCate_Click to the insert path.
        btnOfiCate.Text = "新增";
        txtOfiCate.Text = "";
        Panel3.Visible = true;
    }
    //修改办公物品类别
    protected void btnEditcate_Click(object sender, EventArgs e)
    {
        btnOfiCate.Text = "修改";
        Panel3.Visible = true;
        // Needs a selected category; its id goes to Hiddenoficateid for the rename.
        txtOfiCate.Text = lstofiCate.SelectedItem.Text;
        Hiddenoficateid.Value = lstofiCate.SelectedValue;
    }
    //物品类别操作按钮
    protected void btnOfiCate_Click(object sender, EventArgs e)
    {
        string name = txtOfiCate.Text.Trim();
        // Renames only when the caption is 修改 and an id is stored; every other case inserts a new
        // category with the trimmed name as given.
        if (btnOfiCate.Text == "修改" && Hiddenoficateid.Value != "") 
            {
            SqlUpdate sqlUpdate=new SqlUpdate();
            bool flag = sqlUpdate.updateOfiCateName(Hiddenoficateid.Value, name);
            if (flag == true)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新失败，请重试或联系管理员！')</script>");
            }
        }
        else
        {
            SqlInsert sqlInsert = new SqlInsert();
            bool flag = sqlInsert.insertOfiCate(name);
            if (flag == true)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('增加成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('增加失败，请重试或联系管理员！')</script>");
            }
        }
        // Only the category lists are rebound; the grid keeps its current rows and Panel3 stays
        // open.
        ofiCateBind();
    }
    protected void btnCateBack_Click(object sender, EventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = false;
        Panel3.Visible = false;
    }
}
