/*
 * Admin list of BBS sections for users who hold the "BBS" power. The grid has a masters column,
 * edit and delete links, and a category drop-down that filters it. bind() loads every section and
 * refills the drop-down. Picking a category rebinds the grid with only that category's sections,
 * and picking the placeholder at index 0 restores the full list. Editing redirects to
 * BBSSecMangr.aspx with the id; the image button opens that page with no id.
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

public partial class Communicate_BBSSecMangr : System.Web.UI.Page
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

        // DataKeyNames is set on every request, before events fire, so DataKeys can give row ids
        // to the edit and delete handlers and to RowCreated on postback.
        GridView1.DataKeyNames = new string[] { "id" };
        if (!IsPostBack)
        {
            bind();
        }
    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        Response.Redirect("BBSSecMangr.aspx");
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
        {
            if ((e.Row.RowType == DataControlRowType.DataRow))
            {
                string str = "javascript:return confirm('确定删除吗？')";
                ((LinkButton)e.Row.Cells[4].Controls[0]).Attributes.Add("onClick", str);
                // Mono fills DataKeys only after RowCreated while binding: read the key from the data item then.
                string id = (e.Row.DataItem != null ? DataBinder.Eval(e.Row.DataItem, "id") : GridView1.DataKeys[e.Row.RowIndex].Value).ToString();
                ((Label)e.Row.Cells[3].FindControl("lblSecMst")).Text = getSecMst(id);
                ((ImageButton)e.Row.Cells[3].FindControl("imbEditMst")).PostBackUrl = "BBSSecAddMst.aspx?secId=" + id;
            }
        }
    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        string id = GridView1.DataKeys[e.NewEditIndex].Value.ToString();
        Response.Redirect("BBSSecMangr.aspx?id=" + id);
    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        bbsSection cs = new bbsSection();
        int n = int.Parse(GridView1.DataKeys[e.RowIndex].Value.ToString());
        // The message and the rebind happen only when at least one row was deleted.
        if (cs.Delete(n) > 0)
        {
            WriteScript.Mesg(Response, "删除成功！");
            bind();
        }

    }


    protected void bind()
    {
        bbsSection cs = new bbsSection();
        DataTable dtable = cs.GetList("").Tables[0];
        GridView1.DataSource = dtable.DefaultView;
        GridView1.DataBind();

        // Because the drop-down is refilled on every full bind, it returns to the placeholder
        // after a delete or after choosing the placeholder.
        bindDList();
    }

    protected void bind(DataTable dt)
    {
        GridView1.DataSource = dt.DefaultView;
        GridView1.DataBind();
    }

    protected void bindDList()
    {
        bbsCatalog cs = new bbsCatalog();
        DataTable dtable = cs.GetList("").Tables[0];
        DropDownList1.DataSource = dtable;
        DropDownList1.DataTextField = "name";
        DropDownList1.DataValueField = "id";
        // DataBind replaces the earlier items, so the placeholder is inserted afresh each time
        // instead of piling up.
        DropDownList1.DataBind();

        // The placeholder has only text, so its value equals that text; the handler below tests
        // its index, not its value.
        ListItem li = new ListItem();
        li.Text = "--请选择版块类别--";
        DropDownList1.Items.Insert(0, li);
    }

    /// <summary>
    /// Joins master names, each followed by ";", so masters A and B give "A;B;", and a section with
    /// no master gives "[暂无]".
    /// </summary>
    protected string getSecMst(string secId)
    {

        string a = "";
        bbsSecMaster cs = new bbsSecMaster();
        DataTable dtable = cs.GetDetailedList("secId=" + secId).Tables[0];
        if (dtable.Rows.Count > 0)
        {
            for (int i = 0; i < dtable.Rows.Count; i++)
            {
                a += dtable.Rows[i]["Name"].ToString() + ";";
            }
        }
        else
        {
            a = "[暂无]";
        }
        return a;

    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (DropDownList1.SelectedIndex > 0)
        {
            string cataId = DropDownList1.SelectedValue;

            bbsSection cs = new bbsSection();
            // The filter string is "cataId=" followed by the selected category id, and
            // bind(DataTable) shows the result without touching the drop-down.
            DataTable dtable = cs.GetList("cataId=" + cataId).Tables[0];
            bind(dtable);
        }
        else
        {
            bind();
        }
    }
}
