/*
 * Lists the signed-in user's rows from table grouping in GridView1 and lets the user delete one
 * after a confirm prompt. Button1 opens GroupPub.aspx. Bind runs on every load, including
 * postbacks, so DataKeys is filled when the delete handler reads it.
 */
using System;
using System.Configuration;
using System.Data; 
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class UserWork_MyGrouping : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        Bind();
    }
    protected void bnNew_ServerClick(object sender, EventArgs e)
    {
         
    }
    public void Bind()  //绑定数据
    {
       
        string strCon = ConfigurationManager.AppSettings["Connection"];
        SqlConnection scon = new SqlConnection(strCon);
        scon.Open();

        string sql = "select * from grouping where username=@username";

        SqlDataAdapter sda = new SqlDataAdapter(sql, scon);
        sda.SelectCommand.Parameters.AddWithValue("@username", Session["UserName"].ToString());

        DataSet ds = new DataSet();
        sda.Fill(ds);

        GridView1.DataSource = ds;
        GridView1.DataBind();
        scon.Close();
    }
    /// <summary>
    /// Deletes the grouping row whose key belongs to the clicked row, then rebinds. Any exception,
    /// including a failed key conversion or a connection error, shows the same message.
    /// </summary>
    protected void GridView1_RowDeleting1(object sender, GridViewDeleteEventArgs e)
    {
        try
        {

            string strCon = ConfigurationManager.AppSettings["Connection"];
            SqlConnection scon = new SqlConnection(strCon);
            scon.Open();
            string sql1;

            // The key is converted to an int, so only a number is joined into the delete
            // statement.
            int TypeID = Convert.ToInt32(GridView1.DataKeys[e.RowIndex].Value.ToString());
            sql1 = "delete from grouping where  groupingid=" + TypeID;
            
            SqlCommand scom = new SqlCommand(sql1, scon);
            scom.ExecuteNonQuery();
            Response.Write("<script>alert('删除成功!')</script>");
            Bind();
            scon.Close();
        
        }



        catch (Exception)//删除失败时提示先删除此组联系人
        {
            Response.Write("<script>alert('对不起,先要删除此组联系人!!')</script>");
        }

    }
    /// <summary>
    /// Adds the confirm prompt to data rows in their normal or alternate state only. It expects the
    /// delete LinkButton to be the first control in cell 1; other cell layouts make the cast fail.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)                      //按删除弹出确认框
        {
            if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
            {
                ((LinkButton)e.Row.Cells[1].Controls[0]).Attributes.Add("onclick", "javascript:return confirm('确认要删除?')");
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("GroupPub.aspx");
    }
}
