/*
 * Lists the diary entries written by the staff the signed-in manager may see, in a paged grid, and
 * can narrow them to a date range. Page_Load checks that a session user exists and holds the
 * manager role before anything is bound. Both bind and btnSel_Click build a quoted,
 * comma-separated list of usernames from selectAllEmpInfoByRole and pass it to selectDeptAllDiary;
 * btnSel_Click adds a whichday range condition. Paging reuses whichever of the two produced the
 * current rows, judged by whether the date boxes are empty. For a one-day search, DairyDidnot
 * fills a list with the names of staff who have no diary for that day.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class manager_alldiary : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            // The script sets top.location, so a page shown inside a frame moves the whole window
            // to the login page, not just the frame.
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        string rolename = "manager";
        string username = Session["username"].ToString();
        Sqlselete selectrole = new Sqlselete();
        try
        {
            // A false result and an exception from the role lookup both end on the reminder page
            // with action=1.
            bool ch = selectrole.selectRolePowerForUser(username, rolename);
            if (ch == false)
            {
                Response.Redirect("../Info/remind.aspx?action=1");
            }
        }
        catch
        {
            Response.Redirect("../Info/remind.aspx?action=1");
        }

        if (!IsPostBack)
        {
            bind();
        }
    }


    /// <summary>
    /// Binds the unfiltered diary list; it runs on first load and from paging when both date boxes
    /// are empty.
    /// </summary>
    public void bind()
    {
        string username = Session["username"].ToString().Trim();

        Sqlselete selectEmp = new Sqlselete();
        DataSet ds = selectEmp.selectAllEmpInfoByRole(username);
        // With no staff rows the grid is left unbound, which also keeps the trailing-comma cut
        // below from running on an empty string.
        if (ds.Tables[0].Rows.Count != 0)
        {
            string allDeptEmp = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Each username is wrapped in single quotes with inner quotes doubled, so the
                // result reads as a SQL list; for users ann and o'neil the loop yields
                // 'ann','o''neil', and the last comma is then removed.
                allDeptEmp = allDeptEmp + "'" + ds.Tables[0].Rows[i]["UserName"].ToString().Replace("'", "''") + "',";
            }
            allDeptEmp = allDeptEmp.Remove(allDeptEmp.Length - 1);

            // An empty string goes in the slot where btnSel_Click passes its whichday range
            // condition.
            DataSet ds1 = selectEmp.selectDeptAllDiary(allDeptEmp, "");
            if (ds1.Tables.Count != 0)
            {
                grdDiary.DataSource = ds1.Tables[0];
                grdDiary.DataBind();
            }
        }
    }
    protected void grdDiary_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdDiary.PageIndex = e.NewPageIndex;
        // After a date search the page changes within its results.
        if (TextBox1.Text == "" && TextBox2.Text == "")
        {
            bind();
        }
        else
        {
            // Null sender and arguments are enough because btnSel_Click reads only the text boxes
            // and the session.
            btnSel_Click(null, null);
        }
    }
    protected void LinkButton1_Command(object sender, CommandEventArgs e)
    {
        string whichDiaryID = e.CommandArgument.ToString().Trim();
        // The trimmed command argument, a diary id from the grid, becomes the id query value for
        // Reply.aspx.
        Response.Redirect("Reply.aspx?id=" + whichDiaryID);
    }
    protected void btnSel_Click(object sender, EventArgs e)
    {
        // Both values are overwritten by the parses, or the method returns after the alert, so the
        // Now defaults never reach the query.
        DateTime startTime = DateTime.Now;
        DateTime endTime = DateTime.Now;
        try
        {
            startTime = Convert.ToDateTime(TextBox1.Text);
            endTime = Convert.ToDateTime(TextBox2.Text);
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请输入正确的日期格式！')</script>");
            return;
        }

        // A start later than the end is refused; equal dates pass and are treated below as a
        // one-day search.
        if (startTime > endTime)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('请输入正确的日期顺序！')</script>");
            return;
        }

        // The bounds become strings through DateTime.ToString in the server's culture, and both
        // are inclusive (>= and <=); a date typed without a time carries midnight.
        string sTime = startTime.ToString();
        string eTime = endTime.ToString();


        string username = Session["username"].ToString().Trim();
        Sqlselete selectEmp = new Sqlselete();
        DataSet ds = selectEmp.selectAllEmpInfoByRole(username);
        // With no staff there is nothing to list, and cutting the last comma from an empty list would throw.
        if (ds.Tables[0].Rows.Count == 0)
        {
            return;
        }

        string allDeptEmp = "";
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            allDeptEmp = allDeptEmp + "'" + ds.Tables[0].Rows[i]["UserName"].ToString().Replace("'", "''") + "',";
        }
        allDeptEmp = allDeptEmp.Remove(allDeptEmp.Length - 1);


        DataSet ds1 = selectEmp.selectDeptAllDiary(allDeptEmp, "notepaper.whichday>='" + sTime + "' and notepaper.whichday<='" + eTime + "'");
        if (ds1.Tables.Count != 0)
        {
            grdDiary.DataSource = ds1.Tables[0];
            grdDiary.DataBind();
        }


        // The missing-diary list and its label are hidden first and shown again only for a one-day
        // search.
        lstDairyDidnot.Visible = false;
        Label1.Visible = false;
        if (sTime == eTime)              //如果是只选择了一个日期
        {
            // sTime equals eTime when both boxes parse to the same instant, so the same day typed
            // in two formats still counts as one day.
            DairyDidnot(ds);
            lstDairyDidnot.Visible = true;
            Label1.Visible = true;
        }
    }


    protected void DairyDidnot(DataSet all)
    {
        // Calls selectIsExistSomeoneDiary once per staff row for the date in TextBox1 and adds the
        // Name of each user without a diary; clearing first keeps repeated searches from piling up
        // names.
        Sqlselete select = new Sqlselete();
        lstDairyDidnot.Items.Clear();
        for (int i = 0; i < all.Tables[0].Rows.Count; i++)
        {
            // TextBox1 has already parsed in btnSel_Click, so this conversion only sees valid
            // text.
            if (!select.selectIsExistSomeoneDiary(all.Tables[0].Rows[i]["UserName"].ToString(), Convert.ToDateTime(TextBox1.Text)))
            {
                lstDairyDidnot.Items.Add(all.Tables[0].Rows[i]["Name"].ToString());
            }
        }
    }
}
