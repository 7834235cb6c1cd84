/*
 * Lists the flows started by the logged-in user in a paged grid, with a details link and a delete
 * command on each row. A delete is refused for finished flows. Otherwise the attachment files are
 * removed, the flow is deleted through SqlDelete, the result is alerted, and Page_Load is called
 * again to rebind. RowDataBound turns the status and urgency codes into labels.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Flow_myflow : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            return;
        }
        string username = Session["username"].ToString();
        Sqlselete peopleflow = new Sqlselete();
        DataSet ds = peopleflow.selectPeopleFlowWithUsername(username);
        if (ds.Tables.Count != 0)
        {
            GridView1.DataSource = ds.Tables[0];
            GridView1.DataBind();       
        }    
    }
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        string flowid = e.CommandName;
        Response.Redirect("flowdetails.aspx?flowid=" + flowid);
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView1.PageIndex = e.NewPageIndex;
        // Page_Load is reused to rebind the grid; its null arguments are never read.
        this.Page_Load(null, null);
    }
    protected void LinkButton2_Command(object sender, CommandEventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            return;
        }
        string username = Session["UserName"].ToString().Trim();
        string flowid = e.CommandName;
        Sqlselete selete = new Sqlselete();
        // A finished flow stops here, before any file or row is touched.
        bool isend = selete.selectFlowIsend(flowid);
        if (isend)
        { 
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('不能删除已经完成的工作流！')</script>");
            return;
        }
        SqlDataReader reader = selete.selectFlowDocDetailWithID(flowid);
        string dirpath = "";
        while (reader.Read())
        {
            // If no detail row comes back, dirpath stays empty, Directory.Exists returns false,
            // and nothing is deleted.
            dirpath = Server.MapPath("~/upfiles\\flowFiles\\" + username + "\\" + reader["Attachment"].ToString());
        }
        reader.Close();
        if (System.IO.Directory.Exists(dirpath))
        {
            string[] files = System.IO.Directory.GetFiles(dirpath);
            // Only the files inside the folder are deleted; the folder itself stays.
            for (int i = 0; i < files.Length; i++)
            {
                if (System.IO.File.Exists(files[i]))
                {
                    System.IO.File.Delete(files[i]);
                }
            }
        }

        SqlDelete delete = new SqlDelete();
        bool isok = delete.deleteFlowWithFlowID(flowid);
        if (isok)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('删除完成！')</script>");
        }
        else 
        {
            // A false result from deleteFlowWithFlowID shows the same finished-flow message as the
            // check above.
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('不能删除已经完成的工作流！')</script>"); 
        }
        this.Page_Load(null, null);        
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Cells are read by position, so column 3 must hold the end flag and column 2 the
            // urgency code. Only 1 counts as ended; any other value is labelled not ended.
            if (e.Row.Cells[3].Text == "1")
            {
                e.Row.Cells[3].Text = "已结束";
            }
            else if (e.Row.Cells[3].Text != "1")
            {
                e.Row.Cells[3].Text = "未结束";
            }
            // Urgency codes 0, 1 and 2 get labels, and any other value is shown as it is.
            if (e.Row.Cells[2].Text == "0")
            {
                e.Row.Cells[2].Text = "一般";
            }
            else if (e.Row.Cells[2].Text == "1")
            {
                e.Row.Cells[2].Text = "紧急";
            }
            else if (e.Row.Cells[2].Text == "2")
            {
                e.Row.Cells[2].Text = "需速办";
            }
        }
    }
}
