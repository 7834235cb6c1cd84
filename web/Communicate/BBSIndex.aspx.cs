/*
 * Forum front page built from nested grids. The outer grid lists the categories that have
 * sections. Each outer row holds an inner GridView2 that lists that category's sections, and each
 * section row is filled with its masters and its newest topic. Binding runs top-down: the outer
 * DataBind creates the rows, each row's inner grid is bound, and then the labels in each inner row
 * are set.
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

public partial class Communicate_bbs : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
           {
               Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>"); 
               Response.End();
           }

        GridView1.DataKeyNames = new string[] { "id" };
        if (!IsPostBack)
        {
            bind();
        }
    }

    protected void bind()
    {
        bbsCatalog cs = new bbsCatalog();
        DataTable dtable = cs.GetHasSectionList().Tables[0];//获取拥有板块的类别
        GridView1.DataSource = dtable.DefaultView;
        GridView1.DataBind();

        for (int i = 0; i < dtable.Rows.Count; i++)
        {
            bbsSection sec = new bbsSection();
            // The filter string is "c.id=" followed by the category id taken from the table row.
            DataTable subTable = sec.GetDetailedList("c.id=" + dtable.Rows[i]["id"].ToString()).Tables[0];
            // Assumes outer grid row i shows table row i, so both loops index the grid and the
            // table with the same counter.
            GridView innerGV = (GridView)GridView1.Rows[i].FindControl("GridView2");
            innerGV.DataSource = subTable.DefaultView;
            innerGV.DataBind();

            for (int x = 0; x < subTable.Rows.Count; x++)
            {
                // innerGV.DataKeys is filled here because GridView1_RowCreated set the inner
                // DataKeyNames before this inner bind.
                string secId = innerGV.DataKeys[x].Value.ToString();
                ((Label)innerGV.Rows[x].FindControl("lblSecMst")).Text = getSecMst(secId);//取版主

                bbsTopic top = new bbsTopic();
                DataTable topicTable = top.GetNewTopic("secId=" + secId).Tables[0];

                // With no topic in the section, the author, title and date labels keep whatever
                // text the markup gives them.
                if (topicTable.Rows.Count > 0)
                {
                    ((Label)innerGV.Rows[x].FindControl("lblAuthor")).Text = topicTable.Rows[0]["name"].ToString();//作者
                    ((Label)innerGV.Rows[x].FindControl("lblTitle")).Text = HttpUtility.HtmlEncode(topicTable.Rows[0]["title"].ToString());//标题
                    ((Label)innerGV.Rows[x].FindControl("lblDate")).Text = topicTable.Rows[0]["sendTime"].ToString();//发表时间
                }
            }

        }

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
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
        {
            if ((e.Row.RowType == DataControlRowType.DataRow))
            {
                // Runs as each outer row is created during the outer DataBind, so the inner grid
                // is keyed by id before bind() binds it.
                GridView innerGV = (GridView)e.Row.Cells[0].FindControl("GridView2");
                innerGV.DataKeyNames = new string[] { "id" };

            }
        }

    }
    protected void GridView2_RowCreated(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowState == DataControlRowState.Alternate || e.Row.RowState == DataControlRowState.Normal)
        {
            if ((e.Row.RowType == DataControlRowType.DataRow))
            {
                // Mono fills DataKeys only after RowCreated while binding: read the key from the data item then.
                string sectionId = (e.Row.DataItem != null ? DataBinder.Eval(e.Row.DataItem, "id") : ((GridView)sender).DataKeys[e.Row.RowIndex].Value).ToString();
                ((LinkButton)e.Row.FindControl("lblSec")).PostBackUrl = "BBSListView.aspx?secId=" + sectionId;
            }
        }

    }

}
