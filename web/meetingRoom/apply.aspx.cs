/*
 * Lets a logged-in user request a meeting room for a slot within one day, in the same way as the
 * car request page. On first load it fills the room list, shows pic.aspx for the selected room and
 * offers ten days of dates; changing the room updates the image. btnSubmit_Click builds the start
 * and end times, rejects reversed or multi-day ranges, and looks for overlapping bookings of that
 * room on that day. If there are none, it inserts the request with status "0".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class meetingRoom_apply : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null)
        {
            Response.Write("<script>alert('请先登录!');top.location.href='../Login.aspx'</script>");
            Response.End();
        }

        // Runs on the first request only; view state keeps the lists and selections on postback.
        if (!this.Page.IsPostBack)
        {
            Sqlselete sl = new Sqlselete();
            try
            {
                DataSet ds = sl.selectAllMeetingroom();
                listMeetingroom.Items.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    li.Text = ds.Tables[0].Rows[i]["meetingroomname"].ToString();
                    li.Value = ds.Tables[0].Rows[i]["id"].ToString();
                    listMeetingroom.Items.Add(li);
                }

                // After loading, the first room is selected by default; an empty list makes
                // SelectedItem null, and the catch shows the general error alert.
                string whichMeetingroom = listMeetingroom.SelectedItem.Value;
                Image1.ImageUrl = "pic.aspx?whichMeetingroom=" + whichMeetingroom;

                DateTime StartDate = System.DateTime.Now;
                for (int i = 0; i < 10; i++)
                {
                    listSdate.Items.Add(StartDate.ToShortDateString());
                    listEdate.Items.Add(StartDate.ToShortDateString());
                    StartDate = StartDate.AddDays(1);
                }
            }
            catch
            {
                ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('出错啦！重试一下或联系管理员吧！')</script>");
            }
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string username = Session["username"].ToString();
        string meetingroomid = listMeetingroom.SelectedItem.Value;
        string type = "bor";
        // The hour values from listStime and listEtime get ":00" appended before parsing.
        DateTime start = Convert.ToDateTime(listSdate.SelectedValue + " " + listStime.SelectedValue + ":00");
        DateTime end = Convert.ToDateTime(listEdate.SelectedValue + " " + listEtime.SelectedValue + ":00");
        string reason = txtReason.Text.Trim();
        string status = "0";
        // The checks form one else-if chain, so at most one alert is shown and nothing is inserted
        // unless all of them pass.
        if (end <= start)
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('对不起，开始时间必须小于结束时间，请修改时间！')</script>");
        }
        else if (end.ToShortDateString() != start.ToShortDateString())
        {
            ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('对不起，申请时间限制为一天，如果申请两天以上，请分多次申请！')</script>");
        }
        else
        {
            Sqlselete sl = new Sqlselete();

            // Bookings are fetched from the start time to one day later; because the request lies
            // within one day, this window covers it.
            DataSet ds1 = sl.selectAllMeetingroomuse(start, start.AddDays(1), listMeetingroom.SelectedItem.Value);
            if (ds1.Tables[0].Rows.Count != 0)
            {
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    DateTime dt1 = Convert.ToDateTime(ds1.Tables[0].Rows[i]["startTime"]);
                    DateTime dt2 = Convert.ToDateTime(ds1.Tables[0].Rows[i]["endTime"]);


                    // The bounds are inclusive: for example, an existing 9:00–10:00 booking blocks
                    // a request for 10:00–11:00, because the new start equals its end.
                    if ((start >= dt1 && start <= dt2) || (end >= dt1 && end <= dt2) || (start <= dt1 && end >= dt2))
                    {

                        ClientScript.RegisterStartupScript(GetType(), "fs", "<script>alert('对不起，您申请的时间段内车辆已经借出，请修改时间！')</script>");
                        return;
                    }
                }
            }

            SqlInsert si = new SqlInsert();
            // Returns true when the request is stored; the result alert is written directly into
            // the response, not registered as a startup script.
            bool b = si.InsertMeetingroomApplyFor(username, meetingroomid, type, start.ToString(), end.ToString(), reason, status);

            if (b == true)
            {

                Response.Write("<script>alert('申请提交成功！')</script>");
            }
            else
            {
                Response.Write("<script>alert('申请提交失败，请重试或联系管理员')</script>");
            }
        }
    }
    protected void listMeetingroom_SelectedIndexChanged(object sender, EventArgs e)
    {
        string whichMeetingroom = listMeetingroom.SelectedItem.Value;
        Image1.ImageUrl = "pic.aspx?whichMeetingroom=" + whichMeetingroom;
    }
}
