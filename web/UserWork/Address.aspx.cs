/*
 * Lists active employees in GridView1 and lets a logged-in user search them by a name fragment, by
 * branch, or by both. Page_Load turns away requests with no Session["UserName"]. On the first load
 * it fills DropDownList1 from Branch, puts a catch-all item at the top, and calls Bind for the
 * default list. Button1_Click1 picks one of three parameterised queries from the drop-down text
 * and TextBox1. It rebinds the grid and Label1's count only when rows come back. Selecting or
 * editing a row redirects to a page under ../Info, passing the row's data key as Employeeid.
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

public partial class UserWork_Address : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End aborts the request, so an anonymous visitor never reaches the database code
        // below.
        if ((Session["UserName"] == null))
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        else if (!this.IsPostBack)
        {

            // Built only on the first load; view state carries the items across postbacks, and
            // re-adding them on every postback would duplicate the list.
            SqlConnection myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            myconn.Open();
            string strsql = "select * from Branch";
            try
            {
                SqlCommand mycmmd = new SqlCommand(strsql, myconn);
                SqlDataReader mydata = mycmmd.ExecuteReader();

                while (mydata.Read())
                {
                    // Text is the branch name and value is Dutyid; the searches below compare only
                    // the text against Employee.branch.
                    this.DropDownList1.Items.Add(new ListItem(mydata["Branch"].ToString(), mydata["Dutyid"].ToString()));
                }
                // Inserted after the loop so it sits at index 0 and is selected by default;
                // Button1_Click1 treats this exact text as "no branch filter".
                this.DropDownList1.Items.Insert(0, "全部");
            }
            catch
            {
                // If loading branches fails, the user sees an alert, but the connection is still
                // closed below and Bind still runs.
                this.ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
            }
            myconn.Close();
        }
        // Placed outside the else so the default grid is bound on first load even if the branch
        // query threw.
        if (!this.IsPostBack) Bind();
    }
    /// <summary>
    /// Binds every Employee row with status=1 except username 'admin', then writes the row count
    /// into Label1; for example, 12 rows give "共12条记录". Unlike the search paths, an empty result
    /// still binds an empty grid.
    /// </summary>
    public void Bind()
    {
        SqlConnection myConn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myConn.Open();
        string strSql = "select * from Employee where status=1 and username!='admin'";
        SqlDataAdapter myda = new SqlDataAdapter(strSql, myConn);
        DataSet myds = new DataSet();
        myda.Fill(myds);
        this.GridView1.DataSource = myds;
        this.GridView1.DataBind();
        this.Label1.Text = "共" + myds.Tables[0].Rows.Count + "条记录";
        myConn.Close();
    }
    protected void cmdAdd_Click(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
    }
    protected void GridView1_RowDeleted(object sender, GridViewDeletedEventArgs e)
    {

    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

    }
    /// <summary>
    /// Three cases. With the catch-all item, a name is required. With a branch and no name, the
    /// search is by branch only. With both, the two filters are combined. Unlike Bind, none of
    /// these queries filters on status or excludes admin.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        if (this.DropDownList1.SelectedItem.Text == "全部")
        {
            // The catch-all item with no text would mean an unfiltered search, which is refused
            // here rather than run.
            if (this.TextBox1.Text.Trim() == "")
            {
                Response.Write("<script>alert('请输入查询条件！')</script>");
                return;
            }
            SqlConnection myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            myconn.Open();
            string names = this.TextBox1.Text.Trim();
            // The '%' wildcards are joined inside SQL, so @name stays a plain parameter value;
            // input "an" matches any name containing "an" anywhere.
            string strsql = "select * from Employee where name like('%' + @name + '%') ";
            SqlDataAdapter myda = new SqlDataAdapter(strsql, myconn);
            myda.SelectCommand.Parameters.AddWithValue("@name", names);
            DataSet myds = new DataSet();
            try
            {
                myda.Fill(myds);
                // On zero rows the grid and label keep whatever they showed before; only the alert
                // is written.
                if (myds.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('对不起,没有你查找的员工！')</script>");
                }
                else
                {
                    this.GridView1.DataSource = myds;
                    this.GridView1.DataBind();
                    this.Label1.Text = "共" + myds.Tables[0].Rows.Count + "条信息";
                }
            }
            catch
            {
                
            }
            myconn.Close();
         
        }
        else
        {
             if (this.TextBox1.Text.Trim() == "")
            {
                // The branch's display text is what gets compared, not its Dutyid value.
                string branch = this.DropDownList1.SelectedItem.Text.Trim();
                SqlConnection myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
                myconn.Open();
                string strsql = "select * from Employee where  branch=@branch";
                try
                {
                    SqlDataAdapter myda = new SqlDataAdapter(strsql, myconn);
                    myda.SelectCommand.Parameters.AddWithValue("@branch", branch);
                    DataSet myds = new DataSet();
                    myda.Fill(myds);
                    if (myds.Tables[0].Rows.Count == 0)
                    {
                        Response.Write("<script>alert('对不起,没有你查找的员工！')</script>");
                    }
                    else
                    {
                        this.GridView1.DataSource = myds;
                        this.GridView1.DataBind();
                        this.Label1.Text = "共" + myds.Tables[0].Rows.Count + "条信息";
                    }
                }
                catch
                { }
                myconn.Close();
                // Required so the combined name-and-branch query below does not also run.
                return;

             }
             string branch1 = this.DropDownList1.SelectedItem.Text.Trim();
             SqlConnection myconn1 = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
             myconn1.Open();
             string name = this.TextBox1.Text.Trim();
             // Reached only when a real branch is chosen and TextBox1 is non-empty.
             string Strsql = "select * from Employee where name like('%' + @name + '%') and branch=@branch";
             try
             {
                 SqlDataAdapter myda1 = new SqlDataAdapter(Strsql,myconn1);
                 myda1.SelectCommand.Parameters.AddWithValue("@name", name);
                 myda1.SelectCommand.Parameters.AddWithValue("@branch", branch1);
                 DataSet myds1 = new DataSet();
                 myda1.Fill(myds1);
                 if (myds1.Tables[0].Rows.Count == 0)
                 {
                     Response.Write("<script>alert('对不起,没有你查找的员工！')</script>");
                 }
                 else
                 {
                     this.GridView1.DataSource = myds1;
                     this.GridView1.DataBind();
                     this.Label1.Text = "共" + myds1.Tables[0].Rows.Count + "条信息";
                 }
             }
             catch
             { }
            myconn1.Close();
            return;
        }


    }
    protected void GridView1_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
    {
        // Redirect ends the response, so the selection itself never completes; the grid only
        // serves as a link to the employee's full record.
        string Key = this.GridView1.DataKeys[e.NewSelectedIndex].Value.ToString();
        Response.Redirect("../Info/AllInfo.aspx?Employeeid="+Key);
    }
    protected void GridView1_RowDeleting1(object sender, GridViewDeleteEventArgs e)
    {
        
    }
    protected void GridView1_RowDataBound1(object sender, GridViewRowEventArgs e)
    {
       
    }
    protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
       
    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // The key must be numeric; a non-numeric key throws here before any redirect happens.
        int  Key = Convert.ToInt32(this.GridView1.DataKeys[e.NewEditIndex].Value.ToString());
        Response.Redirect("../Info/AddRest.aspx?Employeeid=" + Key);
    }
}
