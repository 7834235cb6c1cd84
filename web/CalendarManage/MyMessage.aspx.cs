/*
 * Shows the logged-in teacher's address list in a grid, with a count of contacts. Page_Load ends
 * the response when no UserName is in session and otherwise calls Bind on every request. Bind maps
 * the user name to a teacher ID and loads that teacher's contacts. The grid event handlers and the
 * add button have empty bodies.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class CalendarManage_MyMessage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        Bind();
    }
    public void Bind()
    {
        string username = Session["UserName"].ToString();
        Sqlselete s = new Sqlselete();
        int TID = s.SelectTeacherID(username);
        DataSet ds = s.SelectAddressList(TID);
        // With no contacts the method returns before binding, so the grid and the count label keep
        // the values set in the markup.
        if (ds.Tables[0].Rows.Count == 0)
        {
            return;
        }
        GridView1.DataSource = ds.Tables[0];
        GridView1.DataBind();
        Label1.Text = "共有" + ds.Tables[0].Rows.Count.ToString() + "位联系人";

    }
    protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {

    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {

    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }
    protected void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {

    }
    protected void cmdAdd_Click(object sender, EventArgs e)
    {
    }
}
