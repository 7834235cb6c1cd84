/*
 * Lets a meetingroom-role user list meeting rooms in a paged grid, add a room from three text
 * boxes and delete rooms. Page_Load checks login and role, then binds on every request, postbacks
 * included. Each handler therefore works on a freshly loaded grid and rebinds again after its
 * change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class meetingRoom_manage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no session user the request ends after a login redirect script; a false or failing
        // role check redirects to the reminder page.
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        string roleCode = "meetingroom";
        string username = Session["username"].ToString();

        Sqlselete sl = new Sqlselete();
        try
        {
            bool b = sl.selectRolePowerForUser(username, roleCode);
            if (b == false)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }

        Bind();
    }

    protected void Bind()
    {
        Sqlselete sl = new Sqlselete();
        try
        {
            // Any query error is swallowed, leaving the grid empty or unchanged.
            DataSet ds = sl.selectAllMeetingroom();
            grdMeetingroom.DataSource = ds.Tables[0];
            grdMeetingroom.DataBind();
        }
        catch
        {

        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Values are only trimmed before insertion, and the grid is rebound only when the insert
        // reports success.
        string MeetingroomName = txtMeetingroomname.Text.Trim();
        string MeetingroomNo = txtMeetingroomNo.Text.Trim();
        string Meetingroomtype = txtMeetingroomtype.Text.Trim();

        SqlInsert si = new SqlInsert();
        bool b = si.InsertMeetingroom(MeetingroomName, MeetingroomNo, Meetingroomtype);

        if (b == true)
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('增加成功！')</script>");
            Bind();
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('增加失败，请重试或联系管理员。')</script>");
        }
    }

    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        string id = e.CommandArgument.ToString();
        SqlDelete sd = new SqlDelete();

        bool b = sd.deleteMeetingroom(id);

        if (b == true)
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('删除成功！')</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('删除失败，请重试或联系管理员。')</script>");
        }
        // The grid is rebound after a delete whether it succeeded or not.
        Bind();
    }
    protected void grdMeetingroom_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Paging sets the new index and rebinds the full room list.
        grdMeetingroom.PageIndex = e.NewPageIndex;
        Bind();
    }
}
