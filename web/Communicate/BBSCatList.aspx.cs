/*
 * Admin list of BBS categories for users who hold the "BBS" power. The grid is bound to every
 * bbsCatalog row and keyed by id. Editing redirects to BBSCatMangr.aspx with that id, the image
 * button opens the same page with no id, and deleting calls bbsCatalog.Delete and then rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DAL;
using MyBind;


public partial class Communicate_BBSCatMangr : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
           {
               Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>"); 
               Response.End();
           }

        /*******************权限****************/
        string powerName = "BBS";
        string userName = Session["username"].ToString();
        Sqlselete chk = new Sqlselete();
        bool Isallow;
        try
        {
            Isallow = chk.selectRolePowerForUser(userName, powerName);
            if (!Isallow)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }

        }
        catch
        {
            // Any exception from the power check also redirects, so a lookup error never shows the
            // page.
            Response.Redirect("../Info/remind.aspx?action=1");
        }

        // DataKeyNames is set on every request, before events fire, so DataKeys can still give the
        // row id to RowEditing and RowDeleting on postback.
        GridView1.DataKeyNames = new string[] { "id" };
        if (!IsPostBack)
        {
            bind();
        }
    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        string id = GridView1.DataKeys[e.NewEditIndex].Value.ToString();
        Response.Redirect("BBSCatMangr.aspx?id=" + id);
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        Response.Redirect("BBSCatMangr.aspx");
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
        {
            if ((e.Row.RowType == DataControlRowType.DataRow))
            {
                // Assumes the fourth cell's first control is the delete LinkButton; when the
                // dialog returns false, the postback is cancelled in the browser.
                string str = "javascript:return confirm('确定删除吗？')";
                ((LinkButton)e.Row.Cells[3].Controls[0]).Attributes.Add("onClick", str);
            }
        }
    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        bbsCatalog cs = new bbsCatalog();
        int n = int.Parse(GridView1.DataKeys[e.RowIndex].Value.ToString());
        // The message and the rebind happen only when at least one row was deleted; a count of
        // zero leaves the grid unchanged and silent.
        if (cs.Delete(n) > 0)
        {
            WriteScript.Mesg(Response, "删除成功！");
            bind();
        }
    }

    protected void bind()
    {
        bbsCatalog cs = new bbsCatalog();
        DataTable dtable = cs.GetList("").Tables[0];
        GridView1.DataSource = dtable.DefaultView;
        GridView1.DataBind();
    }
    /// <summary>
    /// Binds a table the caller already has, without querying bbsCatalog.
    /// </summary>
    protected void bind(DataTable dt)
    {
        GridView1.DataSource = dt.DefaultView;
        GridView1.DataBind();
    }
}
