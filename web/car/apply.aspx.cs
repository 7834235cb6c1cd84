/*
 * Lets a logged-in user request a car for a time slot within a single day. Page_Load fills the car
 * list from selectAllCar and ten days of date choices, and points Image1 at pic.aspx for the
 * selected car; listCar_SelectedIndexChanged keeps that image in step. btnSubmit_Click builds
 * start and end times from the date and hour lists, rejects reversed or multi-day ranges, and
 * checks the car's bookings for that day for overlap. Only then does it insert the request with
 * status "0" through SqlInsert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class car_apply : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user name, the script sends the whole window (top) to the login page,
        // and Response.End stops the rest of the page from running.
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }
        // The lists are filled only on the first request; on postback, view state keeps the items
        // and the user's selection.
        if (!IsPostBack)
        {
            Sqlselete findCar = new Sqlselete();
            DataSet ds = findCar.selectAllCar();
            listCar.Items.Clear();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ListItem item = new ListItem();
                item.Text = ds.Tables[0].Rows[i]["carname"].ToString();
                item.Value = ds.Tables[0].Rows[i]["id"].ToString();
                listCar.Items.Add(item);
            }

            // After the fill, the first car is selected by default, so the preview image starts
            // with it.
            string carid = listCar.SelectedItem.Value;
            Image1.ImageUrl = "pic.aspx?whichCar=" + carid;

            DateTime date = DateTime.Now;
            // Offers today and the next nine days; for example, starting on the 1st, the lists run
            // to the 10th. The start and end lists get the same days.
            for (int i = 0; i < 10; i++)
            {
                listSdate.Items.Add(date.ToShortDateString());
                listEdate.Items.Add(date.ToShortDateString());
                date = date.AddDays(1);
            }
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string username = Session["username"].ToString();
        string carid = listCar.SelectedItem.Value;
        string purpose = "bor";
        // The time list value is an hour-and-minute text; appending ":00" adds seconds before it
        // is parsed with the server's culture.
        DateTime startTime = Convert.ToDateTime(listSdate.SelectedValue + " " + listStime.SelectedValue + ":00");
        DateTime endTime = Convert.ToDateTime(listEdate.SelectedValue + " " + listEtime.SelectedValue + ":00");
        string reason = txtReason.Text.Trim();
        string status = "0";

        if (endTime <= startTime)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('对不起，开始时间必须小于结束时间，请修改时间！')</script>");
            return;
        }
        // Comparing the short date strings keeps a request within one calendar day, so 9:00 to
        // 17:00 on one date passes, while an end on the next date is rejected.
        if (endTime.ToShortDateString() != startTime.ToShortDateString())
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('对不起，申请时间限制为一天，如果申请两天以上，请分多次申请！')</script>");
            return;
        }
        Sqlselete findCaruse = new Sqlselete();
        // Fetches this car's bookings from the start time through one day later, which covers the
        // whole request because it lies within one day.
        DataSet taskList = findCaruse.selectAllCaruse(startTime, startTime.AddDays(1), listCar.SelectedItem.Value);
        if (taskList.Tables[0].Rows.Count != 0)
        {
            for (int i = 0; i < taskList.Tables[0].Rows.Count; i++)
            {
                DateTime time1 = Convert.ToDateTime(taskList.Tables[0].Rows[i]["startTime"]);
                DateTime time2 = Convert.ToDateTime(taskList.Tables[0].Rows[i]["endTime"]);
                // A clash is a start inside an existing slot, an end inside it, or a request that
                // encloses it. The bounds are inclusive, so a request starting exactly when
                // another ends counts as a clash.
                if (startTime >= time1 && startTime <= time2 || endTime >= time1 && endTime <= time2 || startTime <= time1 && endTime >= time2)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('对不起，您申请的时间段内车辆已经借出，请修改时间！')</script>");
                    return;
                }
            }
        }
        SqlInsert insertData = new SqlInsert();
        try
        {
            // Times are stored as strings in the server's default format; status "0" is the state
            // the grant page labels as unapproved.
            bool isok = insertData.InsertCarApplyFor(username, carid, purpose, startTime.ToString(), endTime.ToString(), reason, status);
            if (isok)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('申请提交成功！')</script>");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('申请提交失败，请重试或联系管理员')</script>");
            }
        }
        catch
        {
            ClientScript.RegisterStartupScript(this.GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
        }
    }
    protected void listCar_SelectedIndexChanged(object sender, EventArgs e)
    {
        string whichCar = listCar.SelectedItem.Value;
        Image1.ImageUrl = "pic.aspx?whichCar=" + whichCar;
    }
}
