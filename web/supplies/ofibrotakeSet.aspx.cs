/*
 * Shows one borrow request, picked by the broid query-string value, and lets the handling user
 * issue it, refuse it, hold it for lack of stock, or record its return. BindOfiBroDetails fills
 * the labels and decides which action buttons stay enabled from the approval and issue states.
 * Details are bound only on the first load, so after an action's postback the labels and buttons
 * still show the earlier state until the page is reopened.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class supplies_ofibrotakeSet : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without this check, the labels and button states would be recomputed on every postback
        // before the click handler runs.
        if (!IsPostBack)
        {
            BindOfiBroDetails();
        }
        
    }
    protected void BindOfiBroDetails()
    {
        // Convert.ToInt32 turns a missing broid into 0; the reads below expect at least one row in
        // the first table.
        int broid = Convert.ToInt32(Request.QueryString["broid"]);
        Sqlselete sqlSelect = new Sqlselete();
        DataSet ds = sqlSelect.selectOfiBroDetails(broid);
        lblAppBranch.Text = ds.Tables[0].Rows[0]["Branch"].ToString();
        lblAppName.Text = ds.Tables[0].Rows[0]["Name"].ToString();
        lblAppReason.Text = ds.Tables[0].Rows[0]["appReason"].ToString();
        lblOfibroName.Text = ds.Tables[0].Rows[0]["ofiName"].ToString();
        lblOfibroModel.Text = ds.Tables[0].Rows[0]["ofiModel"].ToString();
        lblAppTime.Text = ds.Tables[0].Rows[0]["appTime"].ToString();
        lblAppStartTime.Text = ds.Tables[0].Rows[0]["appStartTime"].ToString();
        lblAppEndTime.Text = ds.Tables[0].Rows[0]["appEndTime"].ToString();
        lblAgrTime.Text = ds.Tables[0].Rows[0]["agrTime"].ToString();
        lblTakeName.Text = ds.Tables[0].Rows[0]["takeUserName"].ToString();
        lblReturnDate.Text = ds.Tables[0].Rows[0]["actualEndTime"].ToString();
        // Only the approval state 同意 leaves the issue, refuse and hold buttons enabled; pending,
        // rejected and any unknown state disable all three.
        if (ds.Tables[0].Rows[0]["agrState"].ToString() == "未审批")
        {
            lblAgrState.Text = "已报批";
            btnTake.Enabled = false;
            btnStop.Enabled = false;
            btnHold.Enabled = false;
        }
        else if (ds.Tables[0].Rows[0]["agrState"].ToString() == "同意")
        {
            lblAgrState.Text = "审批通过";
        }
        else if (ds.Tables[0].Rows[0]["agrState"].ToString() == "驳回")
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
        // The issue state can only disable more, never re-enable. Example: 同意 with an empty issue
        // state keeps all three buttons on; 同意 with 已发放 turns them off and shows the return area;
        // 无设备不予发放 leaves them as the approval check set them.
        if (ds.Tables[0].Rows[0]["takeState"].ToString() == "")
        {
            lblTakeState.Text = "未处理";
        }
        else if (ds.Tables[0].Rows[0]["takeState"].ToString() == "已发放")
        {
            lblTakeState.Text = "已发放";
            btnTake.Enabled = false;
            btnStop.Enabled = false;
            btnHold.Enabled = false;
            returnZone.Visible = true;
            btnReturn.Visible = true;
        }
        else if (ds.Tables[0].Rows[0]["takeState"].ToString() == "不符合要求不予发放")
        {
            lblTakeState.Text = "不符合要求不予发放";
            btnTake.Enabled = false;
            btnStop.Enabled = false;
            btnHold.Enabled = false;
        }
        else if (ds.Tables[0].Rows[0]["takeState"].ToString() == "无设备不予发放")
        {
            lblTakeState.Text = "无设备不予发放";
        }
        else if (ds.Tables[0].Rows[0]["takeState"].ToString() == "已归还")
        {
            lblTakeState.Text = "已归还";
            btnTake.Enabled = false;
            btnStop.Enabled = false;
            btnHold.Enabled = false;
        }
        else
        {
            lblTakeState.Text = "异常";
            btnTake.Enabled = false;
            btnStop.Enabled = false;
            btnHold.Enabled = false;
        }
        // An empty approver name overwrites the three approval labels with 不需审批 but leaves the
        // button states set above unchanged.
        if (ds.Tables[0].Rows[0]["agrUserName"].ToString() != "")
        {
            lblAgrName.Text = ds.Tables[0].Rows[0]["agrUserName"].ToString();
        }
        else
        {
            lblAgrName.Text = "不需审批";
            lblAgrState.Text = "不需审批";
            lblAgrTime.Text = "不需审批";
        }
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("ofibrotake.aspx");
    }
    /// <summary>
    /// The three issue handlers pass the raw broid string and the session user as handler; they
    /// differ only in the state text written and the message shown.
    /// </summary>
    protected void btnTake_Click(object sender, EventArgs e)
    {
        SqlUpdate sqlUpdate = new SqlUpdate();
        string ofiBroid = Request.QueryString["broid"].ToString();
        string takeName = Session["username"].ToString();
        bool flag = sqlUpdate.updateOfiBroTake(ofiBroid,"已发放" , takeName);
        if (flag == true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('发放成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('发放失败，请重试或联系管理员！')</script>");
        }
    }
    protected void btnStop_Click(object sender, EventArgs e)
    {
        SqlUpdate sqlUpdate = new SqlUpdate();
        string ofiBroid = Request.QueryString["broid"].ToString();
        string takeName = Session["username"].ToString();
        bool flag = sqlUpdate.updateOfiBroTake(ofiBroid, "不符合要求不予发放", takeName);
        if (flag == true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新失败，请重试或联系管理员！')</script>");
        }
    }
    protected void btnHold_Click(object sender, EventArgs e)
    {
        SqlUpdate sqlUpdate = new SqlUpdate();
        string ofiBroid = Request.QueryString["broid"].ToString();
        string takeName = Session["username"].ToString();
        bool flag = sqlUpdate.updateOfiBroTake(ofiBroid,  "无设备不予发放", takeName);
        if (flag == true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('更新失败，请重试或联系管理员！')</script>");
        }
    }
    /// <summary>
    /// A date that Convert.ToDateTime rejects shows an alert and returns before the update;
    /// otherwise the date is saved with state 已归还.
    /// </summary>
    protected void btnReturn_Click(object sender, EventArgs e)
    {
        SqlUpdate sqlUpdate = new SqlUpdate();
        string ofiBroid = Request.QueryString["broid"].ToString();
        DateTime actualEndTime;
        try
        {
            actualEndTime = Convert.ToDateTime(txtActualEndTime.Text);
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请检查归还时间格式！')</script>");
            return;
        }
        bool flag = sqlUpdate.updateOfiBroReturn(ofiBroid, actualEndTime, "已归还");
        if (flag == true)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('归还成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('归还失败，请重试或联系管理员！')</script>");
        }
    }
}
