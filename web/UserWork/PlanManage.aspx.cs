/*
 * Lists the logged-in user's plans in GridView1, newest PlanId first, where the user can filter
 * them by date, open, edit or delete them. Bind loads all of the user's plans. bnQuery_ServerClick
 * binds only the plans whose AddTime falls between TextBox1 and TextBox2. Selecting a row opens
 * PlanInFo.aspx and editing opens MyPlan.aspx, both with the row's key from DataKeys. Deleting
 * removes the plan by id and rebinds.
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

public partial class UserWork_PlanManage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        if (!IsPostBack)
        {
            Bind();
        }
    }
    public void Bind()
    {
        SqlConnection mycon = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        mycon.Open();
        string sql = "select * from [Plan] where username=@username order by PlanId desc";
        SqlDataAdapter sda = new SqlDataAdapter(sql, mycon);
        sda.SelectCommand.Parameters.AddWithValue("@username", Session["UserName"].ToString());
        DataSet ds = new DataSet();
        sda.Fill(ds);
        GridView1.DataSource = ds;
        GridView1.DataBind();
        mycon.Close();
    }
    protected void GridView1_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
    {
        // The row's data key is passed as planid, which PlanInFo parses as an int.
        string s = GridView1.DataKeys[e.NewSelectedIndex].Value.ToString();
        Response.Redirect("PlanInFo.aspx?planid=" + s + "");
    }
    protected void bnQuery_ServerClick(object sender, EventArgs e)
    {
        // There is no empty check here. Blank or unparsable text makes Convert.ToDateTime throw
        // FormatException.
        DateTime tbegin = Convert.ToDateTime(TextBox1.Text);
        DateTime tend = Convert.ToDateTime(TextBox2.Text);
        SqlConnection mycon = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        mycon.Open();
        // BETWEEN includes both ends. An end date without a time means midnight, so later entries
        // on that day are excluded.
        string sql = "select * from [Plan] where AddTime between @tbegin and @tend and username=@username  order by PlanId desc";
        SqlDataAdapter sda = new SqlDataAdapter(sql, mycon);
        sda.SelectCommand.Parameters.AddWithValue("@tbegin", tbegin);
        sda.SelectCommand.Parameters.AddWithValue("@tend", tend);
        sda.SelectCommand.Parameters.AddWithValue("@username", Session["UserName"].ToString());
        DataSet ds = new DataSet();
        sda.Fill(ds);
        GridView1.DataSource = ds;
        GridView1.DataBind();
        mycon.Close();
    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        string s = GridView1.DataKeys[e.NewEditIndex].Value.ToString();
        Response.Redirect("MyPlan.aspx?PlanId=" + s + "");
    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // The id comes from the grid's DataKeys and is parsed as an int before it is joined into
        // the SQL text.
        int i = Convert.ToInt32(GridView1.DataKeys[e.RowIndex].Value.ToString());
        SqlConnection mycon = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        mycon.Open();
        string sql = "Delete from [Plan] where Planid=" + i + "";
        SqlCommand cmd = new SqlCommand(sql, mycon);
        cmd.ExecuteNonQuery();
        Response.Write("<script>alert('删除成功！')</script>");
        // Bind opens its own connection, so it can rebind while this connection is still open.
        Bind();
        mycon.Close();
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Normal and Alternate are the only states of a row that is neither being edited nor
            // selected.
            if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)//没对行做编辑或更改
            {
                ((LinkButton)e.Row.Cells[4].Controls[0]).Attributes.Add("onclick", "javascript:return confirm('确认要删除?')");//为删除按钮（LinkButton）添加客户端确认
            }
        }
    }
}
