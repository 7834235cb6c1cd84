/*
 * Adds a news item for users with the newsadd permission. The first load fills the type dropdown
 * from NewsType and puts a placeholder at the top. Submit inserts the title, editor content, type
 * and remark choice, together with the current user's Employeeid. Reset clears only the two text
 * inputs, so both dropdowns keep their choice.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using NS_DBOP;
public partial class sysManage_News : System.Web.UI.Page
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
            try
            {
                DBoperate DB = new DBoperate();
                string sql = "select * from NewsType";
                DataSet set1 = DB.ExecuteQuery(sql, 0, 0, "table1");
                foreach (DataRow row in set1.Tables["table1"].Rows)
                {
                    //add the items in the Type table,and make the NTID be the value
                    drpType.Items.Add(new ListItem(row["Type"].ToString(), row["NTID"].ToString()));
                }
                // The placeholder's value equals its text, which is not a number. That makes the
                // Convert in Submit1_ServerClick fail and show the alert asking for a type.
                drpType.Items.Insert(0, "请选择类型");//set the default select items
            }
            catch
            {
                
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
            }
        }
    }
    protected void Submit1_ServerClick(object sender, EventArgs e)
    {
        string title = txtTitle.Text;
        string content = WebEditor1.Text;
        int tpid = 0;
        try
        {
            tpid = Convert.ToInt32(drpType.SelectedItem.Value.ToString());
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请选择新闻分类！')</script>");
            // Leaves before any database work when no type has been chosen.
            return;
        }

        int remark = Convert.ToInt32(drpRemark.SelectedItem.Value.ToString());

        try
        {
            DBoperate doSql = new DBoperate();
            int intUID = Convert.ToInt32(doSql.ExecuteScalar("select Employeeid from Employee where username='" + Convert.ToString(Session["UserName"]).Replace("'", "''") + "'"));
            // The values are positional, so their order must match the News table's column order:
            // type id, title, content, remark flag, user id, then the default for the last column.
            // Single quotes are doubled to keep the text inside its literals.
            string str = "insert into News values(" + tpid + ",'" + title.Replace("'", "''") + "','" + content.Replace("'", "''") + "'," + remark + "," + intUID + ",default)";
            int result = doSql.ExecuteUpdate(str);
            // Only a positive affected-row count shows the success alert and moves on to
            // NewManage.aspx.
            if (result > 0)
            {
                Response.Write("<script>alert('保存成功！');window.location.href='NewManage.aspx'</script>");
            }
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        txtTitle.Text = "";
        WebEditor1.Text = "";
    }
}
