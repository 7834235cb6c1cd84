/*
 * Binds the user's already-huiqian flows into grdHqedList, with paging and a link to each flow's
 * detail page. A request without a session is alerted and ended before any binding happens.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Flow_HqedList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Stops the request so BindHqedList never runs without a session.
            Response.End();
        }
        BindHqedList();     
    }
    /// <summary>
    /// 绑定已会签列表
    /// </summary>
    protected void BindHqedList()
    {
        string username = Session["username"].ToString();
        Sqlselete hqedSelect = new Sqlselete();
        DataSet ds = hqedSelect.selectFlowHqedList(username);
        // When the query returns no table, the grid is not bound at all.
        if (ds.Tables.Count != 0)
        {
            grdHqedList.DataSource = ds.Tables[0];
            grdHqedList.DataBind();
        }   
    }
    /// <summary>
    /// Although it is named for GridView1, this handler pages grdHqedList and then rebinds it.
    /// </summary>
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdHqedList.PageIndex = e.NewPageIndex;
        this.BindHqedList();
    }
    //跳转到相应的信息页
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        // CommandName carries the flow id that flowdetails.aspx reads from its query string.
        string flowid = e.CommandName;
        Response.Redirect("flowdetails.aspx?flowid=" + flowid);
    }
}
