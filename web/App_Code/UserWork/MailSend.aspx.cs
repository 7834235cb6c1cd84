/*
 * Lets a logged-in user build a recipient list from employee records. On the first request it
 * fills DropDownList1 with branches and ListBox1 with active employees other than admin. Picking a
 * branch rebinds ListBox1 to that branch's active employees. The image buttons copy entries from
 * ListBox1 into ListBox2 without duplicates, or remove them from ListBox2. passValue and passText
 * turn the ListBox2 entries into semicolon-terminated strings of usernames or display names.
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

public partial class UserWork_MailSend : System.Web.UI.Page
{
    protected DropDownList DropDownList1;
    protected ListBox ListBox1;
    protected ImageButton ImageButton1;
    protected ImageButton ImageButton2;
    protected ImageButton ImageButton3;
    protected ImageButton ImageButton4;
    protected ListBox ListBox2;
    protected Button Button2;
    protected HtmlForm Form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user, the page emits an alert-and-redirect script, and Response.End
        // stops all further processing of the request.
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        // Lists are loaded only on the first request, so items added to ListBox2 on later
        // postbacks are not overwritten by a reload.
        if (!IsPostBack)
        {
            SqlConnection myConnection1 = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

            myConnection1.Open();

            string strCmd1 = "select * from branch  where 1=1 order by codeid";

            SqlCommand myCommand = new SqlCommand(strCmd1, myConnection1);

            SqlDataReader myReader = myCommand.ExecuteReader();

            while (myReader.Read())
            {
                DropDownList1.Items.Add(new ListItem(myReader["Branch"].ToString(), myReader["codeid"].ToString()));
            }

            // The prompt goes in after the branch rows, so it sits at index 0 and its value is the
            // same as its text.
            DropDownList1.Items.Insert(0, "选择部门....");

            myConnection1.Close();
            SqlConnection myConnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

            myConnection.Open();

            string strCmd = "select * from Employee where username<>'admin' and status<>0";

            SqlDataAdapter myCommand1 = new SqlDataAdapter(strCmd, myConnection);

            DataSet myDataSet = new DataSet();

            myCommand1.Fill(myDataSet);

            ListBox1.DataSource = myDataSet;

            ListBox1.DataTextField = "Name";
            ListBox1.DataValueField = "username";

            ListBox1.DataBind();

            myConnection.Close();
        }
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The value is the branch codeid stored when the dropdown was filled, and it is sent as a
        // parameter.
        string stID = DropDownList1.SelectedItem.Value;
                 
        SqlConnection myConnection = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        myConnection.Open();

        string strCmd = "select Name,username from Employee  where BranchCodeid=@BranchCodeid and status<>0";

        SqlCommand selectCommand = new SqlCommand(strCmd, myConnection);
        selectCommand.Parameters.AddWithValue("@BranchCodeid", stID);

        SqlDataAdapter myCommand1 = new SqlDataAdapter(selectCommand);

        DataSet myDataSet = new DataSet();

        myCommand1.Fill(myDataSet);

        ListBox1.DataSource = myDataSet;

        ListBox1.DataTextField = "Name";
        ListBox1.DataValueField = "username";

        // Rebinding replaces every item in ListBox1, but ListBox2 is left as it is.
        ListBox1.DataBind();

        myConnection.Close();

    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        if (ListBox1.SelectedItem == null)
        {
            return;
        }
        // Duplicates are detected by value (username), so a second click on an employee already in
        // ListBox2 adds nothing.
        bool boolean = false ;
          foreach (ListItem li in ListBox2.Items)
                       {
                           if (li.Value == ListBox1.SelectedItem.Value)
                           {
                               boolean = true;
                           }
                       }
          if (!boolean)
          {
              ListBox2.Items.Add(new ListItem(ListBox1.SelectedItem.Text, ListBox1.SelectedItem.Value));
          }
    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        // The loop runs backwards so a removal does not shift items still to be checked. For
        // example, with selected items at 1 and 2, index 2 is removed first, then 1.
        for (int i = ListBox2.Items.Count - 1; i >= 0; i--)
        {
            if (ListBox2.Items[i].Selected)
            {
                ListBox2.Items.Remove(ListBox2.Items[i]);
            }
        }
    }
    protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
    {
        // Adds every item now shown in ListBox1, which may be only one branch's employees, and
        // skips values already present.
        foreach (ListItem lia in ListBox1.Items)
        {
            bool boolean = false;
            foreach (ListItem li in ListBox2.Items)
            {
                if (li.Value == lia.Value)
                {
                    boolean = true;
                }
            }
            if (!boolean)
            {
                ListBox2.Items.Add(new ListItem(lia.Text, lia.Value));
            }
        }
    }
    protected void ImageButton4_Click(object sender, ImageClickEventArgs e)
    {
        // i never changes, so each pass removes the current first item until Count reaches 0.
        int i = 0;
        while (i < ListBox2.Items.Count)
        {
            ListBox2.Items.Remove(ListBox2.Items[i]);
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Write("<script>window.close();</script>");
    }
    public string passValue()
    {
        // For values "a" and "b" the result is "a;b;". With an empty ListBox2 it returns an empty
        // string.
        string string1 = "";
        for (int i = 0; i < ListBox2.Items.Count; i++)
        {
            string1 += ListBox2.Items[i].Value;
            string1 += ";";
        }
        return string1;
    }
    public string passText()
    {
        string string1 = "";
        for (int i = 0; i < ListBox2.Items.Count; i++)
        {
            // Concatenating a ListItem uses its ToString, which gives the item's Text, so this
            // joins display names.
            string1 += ListBox2.Items[i];
            string1 += ";";
        }
        return string1;
    }
}
