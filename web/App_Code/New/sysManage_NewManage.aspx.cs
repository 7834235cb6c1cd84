/*
 * Lists every news item for users with the newsdel permission, numbered and paged. Users can tick
 * rows and delete them, or jump to the edit page. Bind reloads the whole News table on each call
 * and pages it in memory, and the first load, the pager event and the delete handler all go
 * through it. getType and getUser each run one lookup per call to show a type name or an employee
 * name for a stored id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NS_DBOP;
public partial class sysManage_NewManage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        string operateID = "newsdel";
        string UserName = Session["username"].ToString();
        Sqlselete N_Sel = new Sqlselete();
        try
        {
            bool result = N_Sel.selectRolePowerForUser(UserName, operateID);
            if (result == false)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        if (!this.IsPostBack)
        {
            Bind();
        }
    }
    /// <summary>
    /// 绑定新闻
    /// </summary>
    public void Bind()
    {
        DBoperate doSql = new DBoperate();
        DataSet set1 = doSql.ExecuteQuery("select * from News order by pubdate desc", 0, 0, "table1");

        // 创建新的表结构
        DataTable dt = new DataTable();
        dt = set1.Tables[0];
        //添加新的列，在绑定数据的时候显示出记录对应的编号
        dt.Columns.Add("number", typeof(System.String));//创建新列 绑定数据的时候就和columnname等一样 通过datatable['columnname']来使用，
        // Numbering runs across the whole result, not per page: with a page size of 10, the first
        // row of page 2 shows 11.
        for (int count = 0; count < dt.Rows.Count; count++)
        {
            dt.Rows[count]["number"] = (count + 1).ToString();
        }

        // The view comes from the same table that just got the number column, so the grid can show
        // that column.
        DataView page = set1.Tables[0].DefaultView;
        PagedDataSource pd = new PagedDataSource();
        AspNetPager1.RecordCount = page.Count;
        pd.DataSource = page;
        pd.AllowPaging = true;
        // AspNetPager counts pages from 1 and PagedDataSource counts from 0, hence the minus one.
        pd.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        pd.PageSize = AspNetPager1.PageSize;
        GridView1.DataSource = pd;
        GridView1.DataBind();
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        Bind();
    }
    protected void chkAll_CheckedChanged(object sender, EventArgs e)
    {
        
        // Only the rows of the page currently shown are set. Each row that lacks a chkDo checkbox
        // raises its own alert.
        foreach (GridViewRow gv in GridView1.Rows)
        {
            CheckBox cbox = (CheckBox)gv.FindControl("chkDo");
            if (cbox != null)
            {
                if (chkAll.Checked)
                {
                    cbox.Checked = true;
                }
                else
                {
                    cbox.Checked = false;
                }
            }
            else
            {
                Response.Write("<script language=javascript>alert('没有值');</script>");
            }
        }
    }
    protected void btnDel_Click(object sender, EventArgs e)
    {
        try
        {
            bool flag = false;
            int count = GridView1.Rows.Count;
            // Works only on the rows of the current page, and GridView1.DataKeys must carry NewsID
            // for the key lookup. Each checked row is deleted by its own statement, so a failure
            // part-way leaves the earlier deletions in place and skips the rebind.
            for (int i = 0; i < count; i++)
            {
                CheckBox cbox = (CheckBox)GridView1.Rows[i].FindControl("chkDo");
                if (cbox.Checked)
                {
                    flag = true;
                    int id = Convert.ToInt32(GridView1.DataKeys[i]["NewsID"].ToString());
                    string sql="delete from News where NewsID=" + id;
                    DBoperate doSql = new DBoperate();
                    doSql.ExecuteUpdate(sql);
                }
            }
            if (!flag)
            {
                Response.Write("<script language=javascript>alert('请先选择一条要操作的信息!');</script>");
            }
            // Rebinds so that deleted rows leave the grid; this also runs when nothing was
            // selected.
            Bind();
        }
        catch
        {
            Response.Write("<script language=javascript>alert('错误！');</script>");
        }

    }
    /// <summary>
    /// 绑定新闻类型(在控件中动态绑定)
    /// </summary>
    public string getType(string id)
    {
        DBoperate DB = new DBoperate();
        string newType =DB.ExecuteScalar("select Type from NewsType where NTID=" + Convert.ToInt32(id)).ToString();
        return newType;

    }
    public string getUser(string id)
    {
        DBoperate DB = new DBoperate();
        // Convert.ToString turns a null result into an empty string, so an id with no matching
        // employee shows as blank.
        string user = Convert.ToString(DB.ExecuteScalar("select Name from Employee where Employeeid=" + Convert.ToInt32(id)));
        return user;
    }
    protected void btnNewsEdit_Command(object sender, CommandEventArgs e)
    {
        // The row's CommandArgument becomes the NewsID that NewsEdit.aspx reads both on load and
        // on save.
        Response.Redirect("NewsEdit.aspx?NewsID=" + e.CommandArgument.ToString());
    }
}
