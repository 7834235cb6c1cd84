/*
 * Draws a ten-day booking chart onto a background image for the room named in the whichMeetingroom
 * query value and returns it as a JPEG. Each day gets a row with its date label. Every booking
 * starting that day is drawn as a red line spanning its start to end time.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

public partial class meetingRoom_pic : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string whichMeetingroom = Request.QueryString["whichMeetingroom"].ToString();
        System.Drawing.Image img = System.Drawing.Image.FromFile(Server.MapPath("~/images/showMeetingroom.jpg"));
        Graphics g = System.Drawing.Graphics.FromImage(img);

        Font fontDraw = new Font("宋体", 16);

        DateTime startT = System.DateTime.Now;
        DateTime endT = startT.AddDays(10);

        Sqlselete sl = new Sqlselete();
        DataSet ds = sl.selectAllMeetingroomuse(startT, endT, whichMeetingroom);
        if (ds.Tables.Count != 0)
        {
            Pen p = new Pen(Color.Red, 3);
            for (int i = 0; i < 10; i++)
            {
                g.DrawString(startT.ToString("MM月d日"), fontDraw, Brushes.Red, 6, 40 + i * 42.5f);
                for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                {
                    DateTime dt1 = Convert.ToDateTime(ds.Tables[0].Rows[j]["starttime"]);
                    // A booking is matched to a row by comparing the short date string of its
                    // start with the row's day.
                    if (dt1.ToShortDateString() == startT.ToShortDateString())
                    {
                        DateTime dt2 = Convert.ToDateTime(ds.Tables[0].Rows[j]["endtime"]);
                        int hour1 = dt1.Hour;
                        int minute1 = dt1.Minute;
                        int hour2 = dt2.Hour;
                        int minute2 = dt2.Minute;
                        // X grows 28.4 per hour and 14.25 per half hour from an origin of 84, so a
                        // 09:30 start gives 84 + 255.6 + 14.25 = 353.85. Only the hour and minute
                        // of the end are used.
                        float a = 84 + hour1 * 28.4f + 14.25f * minute1 / 30;
                        float b = 56 + i * 42.7f;
                        float c = 84 + hour2 * 28.4f + 14.25f * minute2 / 30;
                        float d = b;
                        g.DrawLine(p, a, b, c, d);
                    }
                }
                // Advancing startT moves both the label and the matching to the next day for the
                // next row.
                startT = startT.AddDays(1);
            }
        }
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        img.Save(stream, ImageFormat.Jpeg);
        Response.ClearContent();
        Response.ContentType = "image/jpeg";
        Response.BinaryWrite(stream.ToArray());

        g.Dispose();
        img.Dispose();
    }
}
