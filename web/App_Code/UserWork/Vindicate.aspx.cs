/*
 * Manages the signed-in user's address-book entries. It lists them in a grid, fills a drop-down
 * with the user's groups and searches one group by a name fragment. It deletes an entry after a
 * browser confirm and redirects to other pages to edit or view one. Bind loads the full list on
 * first load and after each delete, while the search binds its own result. Rows are identified
 * through DataKeys, whose values feed the delete query and the redirect query strings.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public class UserWork_Vindicate : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText txName;
    
    protected global::System.Web.UI.WebControls.Button Button1;
    
    protected global::System.Web.UI.WebControls.Label Label1;
    
    protected global::System.Web.UI.WebControls.GridView GridView1;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e) {
        if (Session["UserName"] == null) {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        if (!IsPostBack) {
            // The grid and the drop-down are filled only on the first request. On postback both
            // are restored from view state, which the search and delete handlers read.
            Bind();
            SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            conn.Open();
            string userName = Session["UserName"].ToString();
            string sql = "select * from Grouping where username=@username ";
            SqlDataAdapter adapter = new SqlDataAdapter(sql, conn);
            adapter.SelectCommand.Parameters.AddWithValue("@username", userName);
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            DropDownList1.DataSource = ds;
            // Each group shows its Type text and posts back its groupingid, which the search
            // converts to an integer.
            DropDownList1.DataTextField = "Type";
            DropDownList1.DataValueField = "groupingid";
            DropDownList1.DataBind();
            conn.Close();
        }
    }

    public void Bind() {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string sql = "select * from AddressList where username=@username";
        SqlDataAdapter adapter = new SqlDataAdapter(sql, conn);
        adapter.SelectCommand.Parameters.AddWithValue("@username", Session["UserName"].ToString());
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        GridView1.DataSource = ds;
        GridView1.DataBind();
        conn.Close();
        Label1.Text = "共" + ds.Tables[0].Rows.Count.ToString() + "条记录";
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e) {
        if (e.Row.RowType == DataControlRowType.DataRow) {
            // Adds a browser confirm to the delete link, taken as the first control in the eighth
            // cell. Rows in edit or selected state have a RowState that is not exactly Normal or
            // Alternate, so they get no confirm.
            if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate) {
                ((LinkButton)e.Row.Cells[7].Controls[0]).Attributes.Add("onclick", "javascript:return confirm('确认要删除吗?')");
            }
        }
    }

    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e) {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // The row's key becomes sid, and the username condition lets the delete match only an
        // entry owned by the session user.
        int sid = Convert.ToInt32(GridView1.DataKeys[e.RowIndex].Value.ToString());
        string sql = "delete from AddressList where sid=@sid and username=@username";
        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.AddWithValue("@sid", sid);
        cmd.Parameters.AddWithValue("@username", Session["UserName"].ToString());
        cmd.ExecuteNonQuery();
        conn.Close();
        Response.Write("<script>alert('删除成功!!')</script>");
        // Rebinding shows the list without the deleted row. The alert script is written ahead of
        // the page output.
        Bind();
    }

    protected void Button1_Click(object sender, EventArgs e) {
        if (txName.Value.Trim() == "") {
            Response.Write("<script>alert('对不起,请输入查询条件!')</script>");
            return;
        }
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        int groupingId = Convert.ToInt32(DropDownList1.SelectedItem.Value.ToString());
        string name = txName.Value.Trim();
        string sql = "select * from AddressList where Groupingid=@groupingid and name like(@name)";
        SqlDataAdapter adapter = new SqlDataAdapter(sql, conn);
        adapter.SelectCommand.Parameters.AddWithValue("@groupingid", groupingId);
        // The name is wrapped in % on both sides so it matches anywhere in the name; for example,
        // "li" matches any name containing "li".
        adapter.SelectCommand.Parameters.AddWithValue("@name", "%" + name + "%");
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        conn.Close();
        // An empty result alerts and returns without rebinding, so the grid keeps its previous
        // contents and count.
        if (ds.Tables[0].Rows.Count == 0) {
            Response.Write("<script>alert('对不起,没有你查询的人！')</script>");
            return;
        }
        GridView1.DataSource = ds;
        GridView1.DataBind();
        Label1.Text = "共" + ds.Tables[0].Rows.Count + "记录";
    }

    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e) {
        // Editing is not done inside the grid. The row key is passed to InfoPub.aspx, and
        // selecting a row opens InfoView.aspx in the same way.
        string sid = GridView1.DataKeys[e.NewEditIndex].Value.ToString();
        Response.Redirect("InfoPub.aspx?Sid=" + sid);
    }

    protected void GridView1_SelectedIndexChanging(object sender, GridViewSelectEventArgs e) {
        string sid = GridView1.DataKeys[e.NewSelectedIndex].Value.ToString();
        Response.Redirect("InfoView.aspx?sid=" + sid);
    }

    protected void Button2_Click(object sender, EventArgs e) {
        // Starts the fixed executable on the server machine with no arguments. Start returns
        // without waiting for the process to exit.
        System.Diagnostics.Process process = new System.Diagnostics.Process();
        process.StartInfo.FileName = "E:\\OA_Test\\allBoBo.exe";
        process.StartInfo.Arguments = "";
        process.Start();
    }
}
