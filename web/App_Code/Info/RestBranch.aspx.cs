/*
 * Lists active employees in a paged grid and lets a user with the employee power search them by
 * name and branch, open, edit or retire a record. Page_Load checks the session and the role, and
 * on the first request fills the branch list from the Branch table and calls Bind for the full
 * list. Button1_Click1 replaces the grid with a search result; select and edit redirect to other
 * pages with the row's data key as Employeeid, and delete sets status to 0 and rebinds. Every
 * query filters on status=1, so a retired row disappears from both the list and the searches.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public class Info_RestBranch : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected Label Label2;
    protected Label Label1;
    protected TextBox TextBox1;
    protected DropDownList DropDownList1;
    protected Button Button1;
    protected GridView GridView1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        else
        {
            //权限验证
            string thiskey = "employee";
            string username = Session["username"].ToString();
            Sqlselete selete = new Sqlselete();

            try
            {
                // A false result or any exception from the role lookup sends the user to the
                // reminder page; Response.Redirect ends the request, so the list is never built
                // for them.
                bool hasall = selete.selectRolePowerForUser(username, thiskey);
                if (hasall == false)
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
                SqlConnection myConnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
                myConnection.Open();
                string sql = "select * from Branch order by Codeid";
                SqlCommand myCommand = new SqlCommand(sql, myConnection);
                SqlDataReader objreader = myCommand.ExecuteReader();
                while (objreader.Read())
                {
                    // Each item shows the branch name and carries its codeid as value, which is
                    // what the branch searches compare with branchCodeid.
                    DropDownList1.Items.Add(new ListItem(objreader["Branch"].ToString(), objreader["codeid"].ToString()));
                }
                //将“全部”插入下拉框
                DropDownList1.Items.Insert(0, "全部");
                myConnection.Close();
                Bind();
            }
        }
    }
    /// <summary>
    /// Rebinds the grid with every active employee except the admin user, ordered by branch code,
    /// and writes the row count into Label1; paging and delete call it too, so after them the grid
    /// shows this full list rather than the last search result.
    /// </summary>
    public void Bind()
    {
        SqlConnection myConnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myConnection.Open();
        string sql = "select * from Employee where status=1 and username<>'admin' order by BranchCodeid";
        SqlDataAdapter sda = new SqlDataAdapter(sql, myConnection);
        DataSet myDataSet = new DataSet();
        try
        {
            sda.Fill(myDataSet);
            GridView1.DataSource = myDataSet;
            GridView1.DataBind();
            // The count covers every fetched row, not only the rows on the current grid page.
            Label1.Text = "共" + myDataSet.Tables[0].Rows.Count + "条记录";
            myConnection.Close();
        }
        catch
        {

        }
    }
    protected void Button1_Click1(object sender, EventArgs e)
    {
        // The item inserted at position 0 has this text and means no branch was picked; in that
        // case a name is required, otherwise an alert is written and the grid is left as it was.
        if (DropDownList1.SelectedItem.Text == "全部")
        {
            if (TextBox1.Text.Trim() == "")
            {
                Response.Write("<script>alert('请输入查询条件！')</script>");
                return;
            }
            else
            {
                SqlConnection myConnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
                myConnection.Open();
                string name = TextBox1.Text.Trim();
                // The name goes in as a parameter and is wrapped in % inside the SQL, so typing Li
                // matches any name that contains Li anywhere.
                string sql = "select * from Employee where name like('%' + @name + '%') and status=1";
                SqlDataAdapter sda = new SqlDataAdapter(sql, myConnection);
                sda.SelectCommand.Parameters.AddWithValue("@name", name);
                DataSet myDataSet = new DataSet();
                sda.Fill(myDataSet);
                if (myDataSet.Tables.Count != 0) //判断是否有空记录
                {
                    // With no match only an alert is written; the grid is not rebound, so it keeps
                    // showing whatever it showed before.
                    if (myDataSet.Tables[0].Rows.Count == 0)
                    {
                        myConnection.Close();
                        Response.Write("<script>alert('对不起,没有你查找的员工！')</script>");
                        return;
                    }
                    else
                    {
                        GridView1.DataSource = myDataSet;
                        GridView1.DataBind();
                        Label1.Text = "共" + myDataSet.Tables[0].Rows.Count + "条信息";
                        myConnection.Close();
                    }
                }
            }
        }
        else
        {
            // A specific branch was picked: with an empty name the search is by branch code alone,
            // otherwise by branch code and name together.
            if (TextBox1.Text.Trim() == "") //判断姓名是否为空
            {
                string branch = (DropDownList1.SelectedItem.Value).Trim();
                SqlConnection myConnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]); //先连接数据库
                myConnection.Open();
                string name = TextBox1.Text.Trim(); //文本框为空
                string sql = "select * from Employee where branchCodeid=@branch and status=1";
                SqlDataAdapter sda = new SqlDataAdapter(sql, myConnection);
                sda.SelectCommand.Parameters.AddWithValue("@branch", branch);
                DataSet myDataSet = new DataSet();
                sda.Fill(myDataSet);
                if (myDataSet.Tables.Count != 0) //判断是否有空记录
                {
                    if (myDataSet.Tables[0].Rows.Count == 0)
                    {
                        Response.Write("<script>alert('对不起,没有你查找的员工！')</script>");
                    }
                    else
                    {
                        GridView1.DataSource = myDataSet;
                        GridView1.DataBind();
                        Label1.Text = "共" + myDataSet.Tables[0].Rows.Count + "条信息";
                    }
                }
                myConnection.Close();
            }
            else
            {
                string branch = (DropDownList1.SelectedItem.Value).Trim();
                SqlConnection myConnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]); //先连接数据库
                myConnection.Open();
                string name = TextBox1.Text.Trim();
                string sql = "select * from Employee where name like('%' + @name + '%') and branchCodeid=@branch and status=1";
                SqlDataAdapter sda = new SqlDataAdapter(sql, myConnection);
                sda.SelectCommand.Parameters.AddWithValue("@name", name);
                sda.SelectCommand.Parameters.AddWithValue("@branch", branch);
                DataSet myDataSet = new DataSet();
                sda.Fill(myDataSet);
                if (myDataSet.Tables.Count != 0) //判断是否有空记录
                {
                    if (myDataSet.Tables[0].Rows.Count == 0)
                    {
                        Response.Write("<script>alert('对不起,没有你查找的员工！')</script>");
                    }
                    else
                    {
                        GridView1.DataSource = myDataSet;
                        GridView1.DataBind();
                        Label1.Text = "共" + myDataSet.Tables[0].Rows.Count + "条信息";
                    }
                }
                myConnection.Close();
            }
        }
    }
    protected void GridView1_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
    {
        string EmployeeID;
        // DataKeys holds each row's key as set by the grid's DataKeyNames; its value is passed on
        // as Employeeid, the query value AllInfo.aspx reads in its Bind.
        EmployeeID = (GridView1.DataKeys[e.NewSelectedIndex].Value).ToString();
        Response.Redirect("AllInfo.aspx?Employeeid=" + EmployeeID + "");
    }
    protected void GridView1_RowDeleting1(object sender, GridViewDeleteEventArgs e)
    {
        int EmployeeID;
        EmployeeID = Convert.ToInt32((GridView1.DataKeys[e.RowIndex].Value).ToString());
        SqlConnection myConnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myConnection.Open();
        // The delete is soft: the row stays in the table with status 0, and because Bind and all
        // three searches filter on status=1 it no longer appears.
        string sql = "update Employee set status=0 where Employeeid=" + EmployeeID;
        SqlCommand myCommand = new SqlCommand(sql, myConnection);
        try
        {
            myCommand.ExecuteNonQuery();
            Response.Write("<script>alert('删除成功！')</script>");
            Bind();
        }
        catch
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
        myConnection.Close();
    }
    protected void GridView1_RowDataBound1(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // RowState is a flag set, so only rows whose state is exactly Normal or Alternate get
            // the prompt; the cast assumes the delete LinkButton is the first control in the ninth
            // cell and the name is in the second, so reordering the grid columns breaks it.
            if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
            {
                ((LinkButton)e.Row.Cells[8].Controls[0]).Attributes.Add("onclick", "javascript:return confirm('你确认要删除该员工么？：\"" + e.Row.Cells[1].Text + "\"吗?')");//给“删除”按钮添加删除前的确认提示信息
            }
        }
    }
    protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {

    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)//单击“编辑”链接按钮时发生
    {
        int EmployeeID;
        // Editing happens on another page, so the grid never enters edit mode; this handler only
        // reads the row's key and redirects.
        EmployeeID = Convert.ToInt32((GridView1.DataKeys[e.NewEditIndex].Value).ToString());
        Response.Redirect("AddRest.aspx?Employeeid=" + EmployeeID + "");
    }//把EmployeeID值传入AddRest.aspx

    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new page index must be set before Bind, which reloads from the database because the
        // grid's data is not kept between requests.
        GridView1.PageIndex = e.NewPageIndex;
        Bind();
    }
}
