/*
 * Shows and edits the logged-in employee's profile. On first load, Page_Load fills the Branch list
 * from the branch table. It shows the save button Button3 only when the employee's ReviseFlag is
 * "1". It then copies the Employee row into the form controls. Button3_Click writes every form
 * field back to that same row, matched by the session user name. Branch must be bound before its
 * Text is set, because setting Text selects an existing item.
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


public partial class UserWork_NewUserInfo : System.Web.UI.Page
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
            SqlConnection mycon = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            mycon.Open();
            // Ordering by Codeid sets the order of the dropdown items.
            string sql = "select * from branch order by Codeid";
            SqlDataAdapter sda = new SqlDataAdapter(sql, mycon);
            DataSet ds = new DataSet();
            sda.Fill(ds);
            Branch.DataSource = ds;
            // Only DataTextField is set, so each item's value equals its text. That lets
            // Branch.Text below select by the stored branch name.
            Branch.DataTextField = "Branch";
            Branch.DataBind();
            string sql1 = "select ReviseFlag from employee where username=@username";
            SqlCommand cmd1 = new SqlCommand(sql1, mycon);
            cmd1.Parameters.AddWithValue("@username", Session["username"].ToString());
            // ExecuteScalar returns null when no employee row matches, and calling ToString on it
            // would then throw.
            string reviseflag = cmd1.ExecuteScalar().ToString();
            if (reviseflag == "1")
            {
                Button3.Visible = true;
            }
            else
            {
                Button3.Visible = false;
            }
            mycon.Close();

            SqlConnection mycon1 = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            mycon1.Open();
            string sql2 = "select * from Employee where username=@username";
            SqlCommand cmd = new SqlCommand(sql2, mycon1);
            cmd.Parameters.AddWithValue("@username", Session["UserName"].ToString());
            SqlDataReader dr = cmd.ExecuteReader();
            // The form is filled from the first matching row. With no row, reading a column throws
            // InvalidOperationException.
            dr.Read();
            name.Text = Convert.ToString(dr["name"]);
            // FindByValue returns null when the stored value is not a list item, and setting
            // Selected on null throws NullReferenceException.
            sex.Items.FindByValue(Convert.ToString(dr["sex"])).Selected=true;
            Marry.Items.FindByValue(Convert.ToString(dr["Marry"])).Selected = true;
            // Setting Text on a list control selects the item with that value. A value that is not
            // in the list throws ArgumentOutOfRangeException.
            Branch.Text = Convert.ToString(dr["branch"]);
            Birthday.Text = Convert.ToString(dr["Birthday"]);
            Stature.Text = Convert.ToString(dr["Stature"]);
            Avoirdupois.Text = Convert.ToString(dr["Avoirdupois"]);
            cardtype.Text = Convert.ToString(dr["cardtype"]);
            cardid.Text = Convert.ToString(dr["cardid"]);
            Speciality.Text = Convert.ToString(dr["Speciality"]);
            workPhone.Text = Convert.ToString(dr["workPhone"]);
            movePhone.Text = Convert.ToString(dr["movePhone"]);
            HomePhone.Text = Convert.ToString(dr["HomePhone"]);
            xiaolingtong.Text = Convert.ToString(dr["xiaolingtong"]);
            Homeaddress.Text = Convert.ToString(dr["Homeaddress"]);
            Post.Text = Convert.ToString(dr["Post"]);
            url.Text = Convert.ToString(dr["url"]);
            Email.Text = Convert.ToString(dr["Email"]);
            qq.Text = Convert.ToString(dr["qq"]);
            msn.Text = Convert.ToString(dr["msn"]);
            mycon1.Close();
        }

    }
    /// <summary>
    /// Button3 is hidden unless ReviseFlag is "1", and that visibility is the only gate before this
    /// update.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        string name2 = name.Text;
        string Branch1 = Branch.SelectedItem.Text;
        // Saving reads the selected item's text, while loading selected by value. Both round-trip
        // only when each item's text and value are the same.
        string sex2 = sex.SelectedItem.Text;
        string Marry2 = Marry.SelectedItem.Text;
        string Birthday2 = Birthday.Text.Trim();
        string Stature2 = Stature.Text.Trim();
        string Avoirdupois2 = Avoirdupois.Text.Trim();
        string cardtype2 = cardtype.SelectedItem.Text;
        string cardid2 = cardid.Text.Trim();
        string Speciality2 = Speciality.Text.Trim();
        string time1 = DateTime.Now.ToShortDateString();
        string workPhone2 = workPhone.Text.Trim();
        string movePhone2 = movePhone.Text.Trim();
        string HomePhone2 = HomePhone.Text.Trim();
        string xiaolingtong2 = xiaolingtong.Text.Trim();
        string Homeaddress2 = Homeaddress.Text.Trim();
        string Post2 = Post.Text.Trim();
        string url2 = url.Text.Trim();
        string Email2 = Email.Text.Trim();
        string qq2 = qq.Text.Trim();
        string msn2 = msn.Text.Trim();

        SqlConnection mycon = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        mycon.Open();
        string sql1 = "update Employee set  Name=@Name,sex=@sex,Marry=@Marry,Birthday=@Birthday"
                 + ",Stature=@Stature,branch=@branch,Avoirdupois=@Avoirdupois,cardtype=@cardtype,"
                 + "cardid=@cardid,Speciality=@Speciality,workPhone=@workPhone,movePhone=@movePhone"
                 + ",HomePhone=@HomePhone,xiaolingtong=@xiaolingtong," + "Homeaddress=@Homeaddress,Post=@Post"
                 + ",url=@url,Email=@Email,qq=@qq,msn=@msn where username=@username ";
        SqlCommand cmd1 = new SqlCommand(sql1, mycon);
        cmd1.Parameters.AddWithValue("@Name", name2);
        cmd1.Parameters.AddWithValue("@sex", sex2);
        cmd1.Parameters.AddWithValue("@Marry", Marry2);
        cmd1.Parameters.AddWithValue("@Birthday", Birthday2);
        cmd1.Parameters.AddWithValue("@Stature", Stature2);
        cmd1.Parameters.AddWithValue("@branch", Branch1);
        cmd1.Parameters.AddWithValue("@Avoirdupois", Avoirdupois2);
        cmd1.Parameters.AddWithValue("@cardtype", cardtype2);
        cmd1.Parameters.AddWithValue("@cardid", cardid2);
        cmd1.Parameters.AddWithValue("@Speciality", Speciality2);
        cmd1.Parameters.AddWithValue("@workPhone", workPhone2);
        cmd1.Parameters.AddWithValue("@movePhone", movePhone2);
        cmd1.Parameters.AddWithValue("@HomePhone", HomePhone2);
        cmd1.Parameters.AddWithValue("@xiaolingtong", xiaolingtong2);
        cmd1.Parameters.AddWithValue("@Homeaddress", Homeaddress2);
        cmd1.Parameters.AddWithValue("@Post", Post2);
        cmd1.Parameters.AddWithValue("@url", url2);
        cmd1.Parameters.AddWithValue("@Email", Email2);
        cmd1.Parameters.AddWithValue("@qq", qq2);
        cmd1.Parameters.AddWithValue("@msn", msn2);
        // The WHERE clause uses the session user, so only the caller's own Employee row is
        // changed.
        cmd1.Parameters.AddWithValue("@username", Session["UserName"].ToString());
        cmd1.ExecuteNonQuery();
        Response.Write("<script>alert('修改成功!');</script>");
        mycon.Close();
    }
}
