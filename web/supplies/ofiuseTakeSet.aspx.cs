/*
 * Lets a handler act on one supply request, chosen by the useid query parameter: it shows the
 * request's details and can issue an item, refuse, hold, or record a return. On first load the
 * request row decides which buttons stay enabled, and the item list is filled with items of the
 * request's category. Each action writes a take-state code that matches the codes read back for
 * display (1 issued, 2 refused, 3 held, 9 returned). It then redirects to ofiusetake.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class supplies_ofiuseTakeSet : System.Web.UI.Page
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
            BindOfiUseDetails();
        }
    }

    protected void BindOfiUseDetails()
    {

            // Convert.ToInt32 turns a missing useid into 0; every read below uses Rows[0], so
            // useid must name an existing request.
            int useid = Convert.ToInt32(Request.QueryString["useid"]);
            Sqlselete SqlSelect = new Sqlselete();
            DataSet ds=SqlSelect.selectOfiUseDetails(useid);
            lblAppBranch.Text=ds.Tables[0].Rows[0]["applyBranch"].ToString();
            lblAppName.Text = ds.Tables[0].Rows[0]["applyName"].ToString();
            lblAppOifType.Text=ds.Tables[0].Rows[0]["cateName"].ToString();
            lblAppReason.Text=ds.Tables[0].Rows[0]["applyReason"].ToString();
            lblAppNeed.Text=ds.Tables[0].Rows[0]["applyNeed"].ToString();
            lblAppTime.Text=ds.Tables[0].Rows[0]["applyTime"].ToString();
            lblAppNow.Text=ds.Tables[0].Rows[0]["applyNow"].ToString();
            lblAgrTime.Text=ds.Tables[0].Rows[0]["agrTime"].ToString();

            lblTakeName.Text=ds.Tables[0].Rows[0]["takeName"].ToString();
            lblTakeOfiName.Text = ds.Tables[0].Rows[0]["OfiName"].ToString() + " " + ds.Tables[0].Rows[0]["OfiModel"].ToString();
            // The item id is kept in the tooltip so the return handler can read it back on a later
            // postback.
            lblTakeOfiName.ToolTip = ds.Tables[0].Rows[0]["Ofiid"].ToString();

            lblReturnDate.Text = ds.Tables[0].Rows[0]["returnTime"].ToString();
            lblReturnReason.Text = ds.Tables[0].Rows[0]["returnReason"].ToString();

            // The list is filled even when the state checks below go on to hide or disable it.
            BindOfiDetails(ds.Tables[0].Rows[0]["cateid"].ToString());
            // Approval state sets the first round of button states: only approved requests (1)
            // leave issue, refuse and hold enabled here.
            if (ds.Tables[0].Rows[0]["agrState"].ToString() == "0")
            {
                lblAgrState.Text = "已报批";
                btnTake.Enabled = false;
                btnStop.Enabled = false;
                btnHold.Enabled = false;

            }
            else if (ds.Tables[0].Rows[0]["agrState"].ToString() == "1")
            {
                lblAgrState.Text = "审批通过";

            }
            else if (ds.Tables[0].Rows[0]["agrState"].ToString() == "2")
            {
                lblAgrState.Text = "审批驳回";
                btnTake.Enabled = false;
                btnStop.Enabled = false;
                btnHold.Enabled = false;
            }

            else
            {
                lblAgrState.Text = "异常，请删除重新申请！";
                btnTake.Enabled = false;
                btnStop.Enabled = false;
                btnHold.Enabled = false;
            }

            // Take state is applied after approval state and never re-enables the three action
            // buttons, so they stay usable only if both allow it; approved and held (3) keeps all
            // three.
            if (ds.Tables[0].Rows[0]["takeState"].ToString() == "")
            {
                lblTakeState.Text = "未处理";
                fafang.Visible = false;

            }
            else if (ds.Tables[0].Rows[0]["takeState"].ToString() == "1")
            {
                lblTakeState.Text = "已发放";
                btnTake.Enabled = false;
                btnStop.Enabled = false;
                btnHold.Enabled = false;
                lstOfi.Enabled = false;
                lstOfi.Visible = false;

                // Only the issued state (1) makes the return area and button visible.
                returnZone.Visible = true;
                btnReturn.Visible = true;

            }
            else if (ds.Tables[0].Rows[0]["takeState"].ToString() == "2")
            {
                lblTakeState.Text = "不符合要求不予发放";
                btnTake.Enabled = false;
                btnStop.Enabled = false;
                btnHold.Enabled = false;
                lstOfi.Enabled = false;
                lstOfi.Visible = false;
            }
            else if (ds.Tables[0].Rows[0]["takeState"].ToString() == "3")
            {
                lblTakeState.Text = "无设备暂缓发放";

            }

            else if (ds.Tables[0].Rows[0]["takeState"].ToString() == "9")
            {
                lblTakeState.Text = "已归还";
                btnTake.Enabled = false;
                btnStop.Enabled = false;
                btnHold.Enabled = false;
                lstOfi.Enabled = false;
                lstOfi.Visible = false;
            }
            else
            {
                lblTakeState.Text = "异常";
                btnTake.Enabled = false;
                btnStop.Enabled = false;
                btnHold.Enabled = false;
                lstOfi.Enabled = false;
                lstOfi.Visible = false;
            }

            // An empty approver name overwrites the approval labels with a no-approval text but
            // leaves the button states set above unchanged.
            if (ds.Tables[0].Rows[0]["agrName"].ToString() != "")
            {
                lblAgrName.Text = ds.Tables[0].Rows[0]["agrName"].ToString();
            }
            else
            {
                lblAgrName.Text = "不需审批";
                lblAgrState.Text = "不需审批";
                lblAgrTime.Text = "不需审批";
            }
            
        

    }

    protected void BindOfiDetails(string cateid)
    {
        Sqlselete SqlSelect = new Sqlselete();
        // Items are requested with the fixed filter "1" and the request's category; each entry
        // shows name and model and carries the item id as its value.
        DataSet ds = SqlSelect.selectOfiDetails("1",cateid);
        // A result with no table makes Tables[0] throw; an empty table simply leaves the list
        // empty.
        if (ds.Tables[0].Rows.Count != 0)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ListItem item = new ListItem();
                item.Text = ds.Tables[0].Rows[i]["ofiName"].ToString()+"  " +ds.Tables[0].Rows[i]["ofiModel"];
                item.Value = ds.Tables[0].Rows[i]["ofiid"].ToString();
                lstOfi.Items.Add(item);
                
            }
        
        }

        
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("ofiusetake.aspx");
    }
    protected void btnTake_Click(object sender, EventArgs e)
    {
        SqlUpdate sqlupdate = new SqlUpdate();
        string useid = Request.QueryString["useid"].ToString();

        // With nothing selected, SelectedValue is an empty string, and that is what gets passed as
        // the item id.
        string ofiid = lstOfi.SelectedValue;
        string takename = Session["username"].ToString();
        // Code 1 is the issued state; the signed-in user's name is recorded as the handler.
        bool flg=sqlupdate.updateOfiUseTake(useid,ofiid, "1",takename);
        if (flg)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('发放成功！');location.href='ofiusetake.aspx'</script>");
        }
        else
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('发放失败，请重试或联系管理员！');location.href='ofiusetake.aspx'</script>");
        }


    }
    protected void btnStop_Click(object sender, EventArgs e)
    {
        SqlUpdate sqlupdate = new SqlUpdate();
        string useid = Request.QueryString["useid"].ToString();
        string takename = Session["username"].ToString();
        // Refusal passes null for the item since nothing is handed out; code 2 is the refused
        // state.
        bool flg = sqlupdate.updateOfiUseTake(useid,null, "2",takename);
        if (flg)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新成功！');location.href='ofiusetake.aspx'</script>");
        }
        else
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新失败，请重试或联系管理员！');location.href='ofiusetake.aspx'</script>");
        }
    }
    protected void btnHold_Click(object sender, EventArgs e)
    {
        SqlUpdate sqlupdate = new SqlUpdate();
        string useid = Request.QueryString["useid"].ToString();
        string takename = Session["username"].ToString();
        // Hold also passes no item; code 3 disables nothing when the details are shown again, so
        // the request can still be issued later.
        bool flg = sqlupdate.updateOfiUseTake(useid, null, "3",takename);
        if (flg)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新成功！');location.href='ofiusetake.aspx'</script>");
        }
        else
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新失败，请重试或联系管理员！');location.href='ofiusetake.aspx'</script>");
        }
    }
    protected void btnReturn_Click(object sender, EventArgs e)
    {
        SqlUpdate sqlupdate = new SqlUpdate();
        string useid = Request.QueryString["useid"].ToString();
        // The item id comes from the tooltip set when the details were bound, because the list is
        // hidden once an item is issued.
        string ofiid = lblTakeOfiName.ToolTip;
        DateTime returnTime;
        try
        {
            // An unparsable time stops here with an alert and no redirect, so the user can correct
            // it.
            returnTime = Convert.ToDateTime(txtReturnTime.Text);
        }
        catch
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请检查归还时间格式！')</script>");
            return;
        }
        string returnReason = txtReturnReason.Text.Trim();
        // Code 9 marks the request returned, which disables every action on it the next time it is
        // shown.
        bool flg = sqlupdate.updateOfiUseReturn(useid, ofiid, returnTime, returnReason, "9");
        if (flg)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('归还成功！');location.href='ofiusetake.aspx'</script>");
        }
        else
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('归还失败，请重试或联系管理员！');location.href='ofiusetake.aspx'</script>");
        }


       
    }
}
