/*
 * Lists the logged-in teacher's calendar entries in a grid and lets the user add, edit or delete
 * them. Page_Load stops any visitor with no UserName in session. Otherwise it rebinds the grid on
 * every request, postbacks included. Bind turns the session user name into a teacher ID, loads
 * that teacher's calendar and shows the row count. A delete reloads the grid, and an edit sends
 * the row's data key to AddMessage.aspx as its id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class CalendarManage_HavingCalendar : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Response.End ends the request here, so Bind below never reads a null session value.
            Response.End();
        }
        Bind();

    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

    }
    public void Bind()
    {
        string username = Session["UserName"].ToString();
        Sqlselete s = new Sqlselete();
        try
        {
            int TID = s.SelectTeacherID(username);
            DataSet ds = new Sqlselete().MyCalendar(TID);
            GridView1.DataSource = ds.Tables[0];
            GridView1.DataBind();
            Label1.Text = "共有" + GridView1.Rows.Count.ToString() + "条记录";
        }
        catch { }
    }
    protected void Button1_Click1(object sender, EventArgs e)
    {
        Response.Redirect("AddMessage.aspx");
    }
    protected void GridView1_RowDeleting2(object sender, GridViewDeleteEventArgs e)
    {
        // The row's data key is the entry ID, and the grid is reloaded only when the delete
        // reports at least one affected row.
        int ID = Convert.ToInt32(GridView1.DataKeys[e.RowIndex].Value.ToString());
        SqlDelete sq = new SqlDelete();
        try
        {
            if (sq.DeleteMyCalendar(ID) > 0)
            {
                Bind();
            }

        }
        catch { }
    }
    protected void GridView1_RowEditing1(object sender, GridViewEditEventArgs e)
    {

        string ID = GridView1.DataKeys[e.NewEditIndex].Value.ToString();
        Response.Write("<script>window.location='AddMessage.aspx?id=" + ID + "';</script>");

    }
    protected void GridView1_RowDataBound2(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            // Only rows in plain display state get the prompt. The delete LinkButton is taken as
            // the first control in the fourth cell, and the first cell's text is quoted in the
            // confirm, whose false result cancels the postback.
            if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
            {
                ((LinkButton)e.Row.Cells[3].Controls[0]).Attributes.Add("onclick", "javascript:return confirm('你确认要删除：\"" + e.Row.Cells[0].Text + "\"的信息吗?')");
            }
        }

    }
}
