/*
 * Adds or edits a contact in AddressList that belongs to the logged-in user. Page_Load fills
 * Consort with that user's groupings. When Sid is present it switches to edit mode: it swaps
 * Submit1 for Button1, loads the row matching both sid and UserName, prefills the form and locks
 * Name. Submit1_ServerClick inserts a new row from the form, and Button1_Click updates the Sid row
 * under the same owner check. Both alert and then send the browser to Vindicate.aspx, which
 * Button2 also returns to.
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
using System.Security;


public partial class UserWork_InfoPub : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End aborts the request, so every later Session["UserName"].ToString() runs with
        // a non-null value.
        if ((Session["UserName"] == null))
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        // Only on the first request; on postback, view state keeps the Consort items and the
        // user's selections.
        if (!this.IsPostBack)
        {
            SqlConnection myConn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            myConn.Open();
            string username = Session["UserName"].ToString();
            // Only this user's groupings are offered. Type is shown and groupingid is the value,
            // which later becomes the row's Groupingid.
            string strSql = "select * from grouping where username=@username ";
            SqlDataAdapter myda = new SqlDataAdapter(strSql, myConn);
            myda.SelectCommand.Parameters.AddWithValue("@username", username);
            DataSet myds = new DataSet();
            myda.Fill(myds);
            this.Consort.DataSource = myds;
            this.Consort.DataTextField = "Type";
            this.Consort.DataValueField = "groupingid";
            this.Consort.DataBind();

            myConn.Close();
            // A Sid in the request means edit mode; the same query string is still present when
            // Button1 posts back, which is why Button1_Click can read it again.
            if (Request["Sid"] != null)
            {
                this.Submit1.Visible = false;
                this.Button1.Visible = true;
                // Converted to int before being joined into the SQL; a non-numeric Sid throws a
                // FormatException here.
                int Sid = Convert.ToInt32(Request["Sid"].ToString());
                this.Label1.Text = "修改联系人";
                SqlConnection myConn1 = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
                myConn1.Open();
                // The UserName filter means a Sid belonging to another user returns no row, so the
                // form stays blank.
                string sqlSel = "select * from AddressList where sid=" + Sid + " and UserName=@UserName";
                SqlCommand myCmmd = new SqlCommand(sqlSel, myConn1);
                myCmmd.Parameters.AddWithValue("@UserName", username);
                SqlDataReader myReader = myCmmd.ExecuteReader();
                if (myReader.Read())
                {
                    // The grouping match is guarded because the stored id may not be in this
                    // user's list. Sex and Marry are not guarded, so the stored value must equal
                    // an item value in those lists, since FindByValue returns null otherwise.
                    ListItem group = this.Consort.Items.FindByValue(myReader["Groupingid"].ToString());
                    if (group != null) group.Selected = true;
                    this.Sex.Items.FindByValue(myReader["sex"].ToString()).Selected = true;
                    this.Marry.Items.FindByValue(myReader["marry"].ToString()).Selected = true;

                    // Locked because the update statement never writes the name column.
                    this.Name.ReadOnly = true;
                    this.Name.Text = myReader["name"].ToString();
                    this.Birthday.Text = myReader["Birthday"].ToString();
                    this.Country.Text = myReader["Country"].ToString();
                    this.Province.Text = myReader["Province"].ToString();
                    this.City.Text = myReader["City"].ToString();
                    this.OrgName.Text = myReader["OrgName"].ToString();
                    this.OrgAddress.Text = myReader["OrgAddress"].ToString();
                    this.OrgPost.Text = myReader["OrgPost"].ToString();
                    this.OrgTel.Text = myReader["OrgTel"].ToString();
                    this.OrgFax.Text = myReader["OrgFax"].ToString();
                    this.Department.Text = myReader["Department"].ToString();
                    this.Duty.Text = myReader["Duty"].ToString();
                    this.Url.Text = myReader["Url"].ToString();
                    this.Email.Text = myReader["Email"].ToString();
                    this.HomeAddress.Text = myReader["HomeAddress"].ToString();
                    this.HomePost.Text = myReader["HomePost"].ToString();
                    this.HomeTel.Text = myReader["HomeTel"].ToString();
                    this.Mobile.Text = myReader["Mobile"].ToString();
                    this.QQ.Text = myReader["QQ"].ToString();
                    this.Msn.Text = myReader["Msn"].ToString();
                    this.Intro.Text = myReader["Intro"].ToString();
                }
                myConn1.Close();
            }

        }
    }

    protected void Submit1_ServerClick(object sender, EventArgs e)
    {
        // Name is the only required field; every other field may be empty.
        if (this.Name.Text.Trim() == "")
        {
            Response.Write("<script>alert('请添加联系人姓名！')</script>");
            return;
        }
        string Name = this.Name.Text.Trim();
        // The item text is stored, while editing looks it up by value, so a round trip works only
        // where each item's text and value match.
        string Sex = this.Sex.SelectedItem.Text;
        string Marry = this.Marry.SelectedItem.Text;
        string Birthday = this.Birthday.Text.Trim();
        // The grouping's display text goes into the Consort column, and its id (cid) is stored
        // separately as the last value. Both need a selected item, so a user with no groupings
        // cannot save.
        string Consort = this.Consort.SelectedItem.Text;
        string Country = this.Country.Text.Trim();
        string Province = this.Province.Text.Trim();
        string City = this.City.Text.Trim();
        string OrgName = this.OrgName.Text.Trim();
        string OrgAddress = this.OrgAddress.Text.Trim();
        string OrgPost = this.OrgPost.Text.Trim();
        string OrgTel = this.OrgTel.Text.Trim();
        string OrgFax = this.OrgFax.Text.Trim();
        string Department = this.Department.Text.Trim();
        string Duty = this.Duty.Text.Trim();
        string Url = this.Url.Text.Trim();
        string Email = this.Email.Text.Trim();
        string HomeAddress = this.HomeAddress.Text.Trim();
        string HomePost = this.HomePost.Text.Trim();
        string HomeTel = this.HomeTel.Text.Trim();
        string Mobile = this.Mobile.Text.Trim();
        string QQ = this.QQ.Text.Trim();
        string Msn = this.Msn.Text.Trim();
        string Intro = this.Intro.Text.Trim();
        string UserName = Session["UserName"].ToString();
        // Stored as a string formatted by the server's current culture.
        string Time = DateTime.Now.ToString();
        int cid = Convert.ToInt32(this.Consort.SelectedItem.Value.ToString());
        SqlConnection myconn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myconn.Open();
        // There is no column list, so the 27 values (24 form fields, then UserName, Time and cid)
        // must match the table's column order exactly. Any change to the table's columns needs
        // this list changed too.
        string sqlsel = "insert addresslist values(@Name,@Sex,@Marry,@Birthday,@Consort,@Country,@Province,@City,@OrgName,@OrgAddress,@OrgPost,@OrgTel,@OrgFax,@Department,@Duty,@Url,@Email,@HomeAddress,@HomePost,@HomeTel,@Mobile,@QQ,@Msn,@Intro,@UserName,@Time," + cid + ")";
        SqlCommand mycmmd = new SqlCommand(sqlsel, myconn);
        mycmmd.Parameters.AddWithValue("@Name", Name);
        mycmmd.Parameters.AddWithValue("@Sex", Sex);
        mycmmd.Parameters.AddWithValue("@Marry", Marry);
        mycmmd.Parameters.AddWithValue("@Birthday", Birthday);
        mycmmd.Parameters.AddWithValue("@Consort", Consort);
        mycmmd.Parameters.AddWithValue("@Country", Country);
        mycmmd.Parameters.AddWithValue("@Province", Province);
        mycmmd.Parameters.AddWithValue("@City", City);
        mycmmd.Parameters.AddWithValue("@OrgName", OrgName);
        mycmmd.Parameters.AddWithValue("@OrgAddress", OrgAddress);
        mycmmd.Parameters.AddWithValue("@OrgPost", OrgPost);
        mycmmd.Parameters.AddWithValue("@OrgTel", OrgTel);
        mycmmd.Parameters.AddWithValue("@OrgFax", OrgFax);
        mycmmd.Parameters.AddWithValue("@Department", Department);
        mycmmd.Parameters.AddWithValue("@Duty", Duty);
        mycmmd.Parameters.AddWithValue("@Url", Url);
        mycmmd.Parameters.AddWithValue("@Email", Email);
        mycmmd.Parameters.AddWithValue("@HomeAddress", HomeAddress);
        mycmmd.Parameters.AddWithValue("@HomePost", HomePost);
        mycmmd.Parameters.AddWithValue("@HomeTel", HomeTel);
        mycmmd.Parameters.AddWithValue("@Mobile", Mobile);
        mycmmd.Parameters.AddWithValue("@QQ", QQ);
        mycmmd.Parameters.AddWithValue("@Msn", Msn);
        mycmmd.Parameters.AddWithValue("@Intro", Intro);
        mycmmd.Parameters.AddWithValue("@UserName", UserName);
        mycmmd.Parameters.AddWithValue("@Time", Time);
        // There is no try block, so a database error propagates and the success script is never
        // written.
        mycmmd.ExecuteNonQuery();
        myconn.Close();
        Response.Write("<script>alert('添加成功！！');window.location.href='Vindicate.aspx';</script>");
    }
    /// <summary>
    /// Updates every field except name. Success is reported without checking how many rows changed,
    /// so an unmatched Sid or owner still shows the alert.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e) //修改
    {
        SqlConnection myConn1 = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        myConn1.Open();
        int Sid = Convert.ToInt32(Request["Sid"].ToString());
        string sqlSel1 = "update addresslist set Sex=@Sex,Marry=@Marry,Birthday=@Birthday,Consort=@Consort,Country=@Country,Province=@Province,City=@City,OrgName=@OrgName,OrgAddress=@OrgAddress,OrgPost=@OrgPost,OrgTel=@OrgTel,OrgFax=@OrgFax,Department=@Department,Duty=@Duty,Url=@Url,Email=@Email,HomeAddress=@HomeAddress,HomePost=@HomePost,HomeTel=@HomeTel,Mobile=@Mobile,QQ=@QQ,Msn=@Msn,Intro=@Intro,Groupingid=@Groupingid where sid=" + Sid + " and UserName=@UserName";
        try
        {
            SqlCommand myCmmd1 = new SqlCommand(sqlSel1, myConn1);
            myCmmd1.Parameters.AddWithValue("@Sex", Sex.SelectedItem.Text);
            myCmmd1.Parameters.AddWithValue("@Marry", Marry.SelectedItem.Text);
            // Unlike the insert, only Country is trimmed; the other text fields are saved exactly
            // as typed.
            myCmmd1.Parameters.AddWithValue("@Birthday", Birthday.Text);
            myCmmd1.Parameters.AddWithValue("@Consort", Consort.SelectedItem.Text);
            myCmmd1.Parameters.AddWithValue("@Country", Country.Text.Trim());
            myCmmd1.Parameters.AddWithValue("@Province", Province.Text);
            myCmmd1.Parameters.AddWithValue("@City", City.Text);
            myCmmd1.Parameters.AddWithValue("@OrgName", OrgName.Text);
            myCmmd1.Parameters.AddWithValue("@OrgAddress", OrgAddress.Text);
            myCmmd1.Parameters.AddWithValue("@OrgPost", OrgPost.Text);
            myCmmd1.Parameters.AddWithValue("@OrgTel", OrgTel.Text);
            myCmmd1.Parameters.AddWithValue("@OrgFax", OrgFax.Text);
            myCmmd1.Parameters.AddWithValue("@Department", Department.Text);
            myCmmd1.Parameters.AddWithValue("@Duty", Duty.Text);
            myCmmd1.Parameters.AddWithValue("@Url", Url.Text);
            myCmmd1.Parameters.AddWithValue("@Email", Email.Text);
            myCmmd1.Parameters.AddWithValue("@HomeAddress", HomeAddress.Text);
            myCmmd1.Parameters.AddWithValue("@HomePost", HomePost.Text);
            myCmmd1.Parameters.AddWithValue("@HomeTel", HomeTel.Text);
            myCmmd1.Parameters.AddWithValue("@Mobile", Mobile.Text);
            myCmmd1.Parameters.AddWithValue("@QQ", QQ.Text);
            myCmmd1.Parameters.AddWithValue("@Msn", Msn.Text);
            myCmmd1.Parameters.AddWithValue("@Intro", Intro.Text);
            // Groupingid and the Consort text above come from the same selected item, so the two
            // columns stay in step.
            myCmmd1.Parameters.AddWithValue("@Groupingid", Convert.ToInt32(Consort.SelectedItem.Value));
            myCmmd1.Parameters.AddWithValue("@UserName", Session["UserName"].ToString());
            myCmmd1.ExecuteNonQuery();
            Response.Write("<script>alert('修改成功!');window.location.href='Vindicate.aspx';</script>");
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            // Closes the connection whether the update succeeded or threw.
            myConn1.Close();
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("Vindicate.aspx");
    }
}
