/*
 * Searches and pages the news list for users whose selectPower result for newsadd is not "0". The
 * first load fills the type filter with an all-types entry at the top and binds every item, newest
 * first. A search builds a filtered query, stores it in ViewState and rebinds, so later page
 * changes keep the same filter. The add button leads to News.aspx.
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
public partial class sysManage_NewsInfo : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        string operateID = "newsadd";
        string UserName = Session["username"].ToString();
        Sqlselete N_Sel = new Sqlselete();
        try
        {
            string result = N_Sel.selectPower(UserName, operateID);
            // Trim lets a padded "0" still count as no permission.
            if (result.Trim() == "0")
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }
        if (!IsPostBack)
        {
            try
            {
                DBoperate DB = new DBoperate();
                string sql = "select * from NewsType";
                DataSet set1 = DB.ExecuteQuery(sql, 0, 0, "table1");
                foreach (DataRow row in set1.Tables["table1"].Rows)
                {
                    //add the items in the Type table,and make the NTID be the value
                    drpNewType.Items.Add(new ListItem(row["Type"].ToString(), row["NTID"].ToString()));
                }
                drpNewType.Items.Insert(0, "全部");//set the default select items
                Bind();
            }
            catch
            {

                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
            }
        }
    }
    public void Bind()
    {
        DBoperate doSql = new DBoperate();
        // ViewState["sql"] is set only by btnSel_Click; until then the unfiltered list is used.
        DataSet set1 = doSql.ExecuteQuery(ViewState["sql"] == null ? "select * from News order by pubdate desc" : ViewState["sql"].ToString(), 0, 0, "news");
        //为label赋值
        lblCount.Text = set1.Tables[0].Rows.Count.ToString();
        DataView dv = set1.Tables[0].DefaultView;
        PagedDataSource pd = new PagedDataSource();
        // lblCount and the pager both take the full row count, not the count of the current page.
        AspNetPager1.RecordCount = dv.Count;
        pd.DataSource = dv;
        pd.AllowPaging = true;
        pd.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        pd.PageSize = AspNetPager1.PageSize;
        GridView1.DataSource = pd;
        GridView1.DataBind();
    }
    protected void btnSel_Click(object sender, EventArgs e)
    {
       
        string title = txtTitle.Text.Trim();
        DateTime start, end;
        // Both dates must parse, so a search always has both bounds. Parsing uses the server's
        // current culture.
        if (!DateTime.TryParse(TextBox1.Text, out start) || !DateTime.TryParse(TextBox2.Text, out end))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请输入正确的日期！')</script>");
            return;
        }
        // Starting with where 1=1 lets every later condition begin with " and", whichever branch
        // is taken. The filtered query has no ORDER BY, unlike the default one.
        string sql = "select * from News where 1=1";
        string tpid = drpNewType.SelectedItem.Value.ToString();
        // The all-types entry is recognised by its text; any other entry adds a TypeId condition
        // from its NTID value.
        if (drpNewType.SelectedItem.Text == "全部")
        {
            if (!title.Equals(""))
                sql = sql + " and Title like '%" + title.Replace("'", "''") + "%' and DATEDIFF( dd,Pubdate,'" + start + "')<=0 and DATEDIFF(dd,Pubdate,'" + end + "')>=0";
            else
                sql = sql + " and DATEDIFF( dd,Pubdate,'" + start + "')<=0 and DATEDIFF(dd,Pubdate,'" + end + "')>=0";
        }
        else
        {
            sql = sql + " and TypeId=" + Convert.ToInt32(tpid);
            // DATEDIFF counts day boundaries from Pubdate to the given date. The two tests
            // therefore keep items published on or after the start day and on or before the end
            // day, at any time within those days.
            if (!title.Equals(""))
                sql = sql + " and Title like '%" + title.Replace("'", "''") + "%' and DATEDIFF( dd,Pubdate,'" + start + "')<=0 and DATEDIFF(dd,Pubdate,'" + end + "')>=0";
            else
                sql = sql + " and DATEDIFF( dd,Pubdate,'" + start + "')<=0 and DATEDIFF(dd,Pubdate,'" + end + "')>=0";
        }
        try
        {
            ViewState["sql"] = sql;
            // Goes back to page 1 before binding, because the filtered result may have fewer pages
            // than the page last shown.
            AspNetPager1.CurrentPageIndex = 1;
            Bind();
        }
        catch
        {

            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }

    }
    /// <summary>
    /// 查询新闻类型(在控件中动态绑定)
    /// </summary>
    public string getType(string id)
    {
        string newType = "";
        try
        {
            DBoperate DB = new DBoperate();
            newType = DB.ExecuteScalar("select Type from NewsType where NTID=" + Convert.ToInt32(id)).ToString();
        }
        catch
        {

            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
        // Returns an empty string when the lookup fails, after the error alert has been queued.
        return newType;

    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        Bind();
    }
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // Passing false lets the current request finish instead of ending it at the redirect.
        Response.Redirect("../New/News.aspx",false);
    }
}
