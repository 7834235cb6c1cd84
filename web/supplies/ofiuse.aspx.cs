/*
 * Takes office-supply requests from a signed-in user. On first load the category list is filled
 * from the database. On submit the time and text fields are checked, and then one insert records
 * the request. The insert's final argument depends on selectOfiAutType("ofiUseAut"), and an alert
 * reports each outcome.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class supplies_ofiuse : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        // Binding only on first load keeps the user's selection, which a rebind on postback would
        // reset.
        if (!IsPostBack)
        {
            bindLstOfiUse();
        }
    }

    protected void bindLstOfiUse()
    {
        Sqlselete sqlselete = new Sqlselete();
        DataSet ds = sqlselete.selectOfiCateSupplies(2);
        if (ds.Tables.Count != 0)
        {
            lstOfiUseCate.DataSource = ds.Tables[0];
            lstOfiUseCate.DataTextField = "cateName";
            lstOfiUseCate.DataValueField = "cateid";
            lstOfiUseCate.DataBind();
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // An empty SelectedValue, as when no category is chosen, makes Convert.ToInt32 throw here,
        // outside any catch.
        int cateid = Convert.ToInt32(lstOfiUseCate.SelectedValue);
        DateTime useTime = DateTime.Now;
        // Single quotes are doubled, the usual escape inside an SQL string literal.
        String need = txtOfiUseNeed.Text.Replace("'", "''");
        String reason = txtApplyReason.Text.Replace("'", "''");
        try
        {
            useTime = Convert.ToDateTime(txtApplyTime.Value);

        }
        catch
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请检查申请时间格式！')</script>");
            return;
        }
        // Length is checked after escaping, so each quote counts twice: 499 characters with two
        // quotes become 501 and are rejected.
        if (need.Length > 500 || reason.Length > 500)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('办公用品要求和申请原因均不能超过500字，请修改！')</script>");
            return;
        }

        Sqlselete sqlselete = new Sqlselete();
        SqlInsert sqlinsert = new SqlInsert();

        //首先判断是否需要审批
        if (sqlselete.selectOfiAutType("ofiUseAut"))//普通级别
        {
            bool issubmit = sqlinsert.insertOfiUseApply(Session["UserName"].ToString(), cateid, useTime, System.DateTime.Now, need, reason,"");
            if (issubmit)
            {
                this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('申请成功，请及时关注申请结果！')</script>");
                return;
            }
            else
            {
                this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('申请失败，请重试或联系管理员！')</script>");
                return;
            }
        }
        else
                {
                    bool issubmit = sqlinsert.insertOfiUseApply(Session["UserName"].ToString(), cateid, useTime, System.DateTime.Now, need, reason,"1");
                if (issubmit)
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('申请成功，请及时关注申请结果！')</script>");
                    
                }
                else
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('申请失败，请重试或联系管理员！')</script>");
                    
                }

            
                }

    }
}
