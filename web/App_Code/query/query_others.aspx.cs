/*
 * Lists the spreadsheets in the othQuery upload folder, then shows the logged-in user's rows from
 * the chosen one in a grid. Page_Load fills the drop-down on first load only; Button1_Click
 * rebuilds the .xls path from the selection and queries sheet1 through the Jet OLE DB provider,
 * matching the value selectSalary returns for the session user name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public class query_others : System.Web.UI.Page
{
    protected DropDownList listFilename;
    protected Button Button1;
    protected GridView GridView1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        #region 判断登录状态

        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            // Response.End stops the request, so Button1_Click never reads a null session value.
            Response.End();
        }

        #endregion

        if (!IsPostBack)
        {

            //绑定工资附加字段查询条件
            string[] str;
            str = System.IO.Directory.GetFiles(Server.MapPath("..\\upfiles\\othQuery"));
            foreach (string st in str)
            {
                string[] temparr,temparr2;
               
                // The last path piece, cut at its first dot, is listed: "bonus.xls" shows as
                // "bonus".
                temparr = st.Split('\\', '/');
                string temp = temparr[temparr.Length-1];
                temparr2 = temp.Split('.');
                listFilename.Items.Add(temparr2[0]);
            }

        }

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string userName = Session["username"].ToString();
        Sqlselete S = new Sqlselete();
        string NO = S.selectSalary(userName);
        string filename = listFilename.Text.Trim() + ".xls";
        #region
        string strCon = "Provider=Microsoft.Jet.OLEDB.4.0;" +
          "Data Source=" + Server.MapPath("..\\upfiles\\othQuery\\" + filename) + ";" +
          "Extended Properties=Excel 8.0;";
        string strSQL = "select * from [sheet1$] where 身份证号=?";
        DataSet ds = new DataSet();

        #endregion

        try
        {
            OleDbDataAdapter objCmd = new OleDbDataAdapter(strSQL, strCon);
            objCmd.SelectCommand.Parameters.AddWithValue("?", NO ?? "");
            objCmd.Fill(ds);
            GridView1.DataSource = ds.Tables[0];
            GridView1.DataBind();
        }
        catch
        {
            // Reached on any failure, such as a missing file or sheet; a query matching no rows
            // binds an empty grid without this alert.
            Response.Write("<script>alert('对不起没有您的数据！')</script>");
        }
    }
}
