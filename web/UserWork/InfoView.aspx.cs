/*
 * Shows one AddressList contact in Repeater1, chosen by the sid request value and limited to rows
 * owned by the session user, so another user's sid gives an empty repeater. It runs on every
 * request, postbacks included.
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

public partial class UserWork_InfoView : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if ((Session["UserName"] == null))
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        SqlConnection myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myconn.Open();
        // A missing sid throws at ToString, and a non-numeric one throws at Convert.ToInt32.
        int Sid = Convert.ToInt32(Request["sid"].ToString());
        string strsql = "select * from AddressList where sid=" + Sid + " and UserName=@UserName";
        SqlDataAdapter myda = new SqlDataAdapter(strsql, myconn);
        myda.SelectCommand.Parameters.AddWithValue("@UserName", Session["UserName"].ToString());
        DataSet myds = new DataSet();
        myda.Fill(myds);
        this.Repeater1.DataSource = myds;
        this.Repeater1.DataBind();
        myconn.Close();
    }
}
