/*
 * Draws a ten-day booking chart for one car as a JPEG. It loads the background picture showCar.jpg
 * and fetches the car's bookings from now through ten days ahead. For each day it writes the date
 * down the left edge and draws a red horizontal line, from start time to end time, for every
 * booking that starts that day. The picture goes to the response as binary image data, which is
 * how apply.aspx can use this page as an image URL.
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
using System.IO;

public partial class car_pic : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // whichCar comes from the query string set by apply.aspx; a missing parameter throws here.
        string whichCar = Request.QueryString["whichCar"].ToString();
        System.Drawing.Image image = System.Drawing.Image.FromFile(Server.MapPath("~/images/showCar.jpg"));
        Graphics gs = Graphics.FromImage(image);
        Font font = new Font("宋体", 16);
        DateTime time = DateTime.Now;
        DateTime futureTime = time.AddDays(10);
        Sqlselete findCaruse = new Sqlselete();
        // Starts with an empty DataSet, so a failed query leaves Tables.Count at zero and the bare
        // picture is sent without dates or lines.
        DataSet taskList = new DataSet();
        try
        {
            taskList = findCaruse.selectAllCaruse(time, futureTime, whichCar);
        }
        catch
        {
        }
        if (taskList.Tables.Count != 0)
        {
            Pen p = new Pen(Color.Red, 3);
            // Date text rows are 42.5 pixels apart from y=40, while the booking lines use 42.7
            // pixels from y=56.
            for (int a = 0; a < 10; a++)
            {
                gs.DrawString(time.ToString("MM月d日"), font, Brushes.Red, 6, (float)(40 + a * 42.5));
                for (int b = 0; b < taskList.Tables[0].Rows.Count; b++)
                {
                    DateTime dTime = Convert.ToDateTime(taskList.Tables[0].Rows[b]["starttime"]);
                    // Only the start date is compared, which fits the one-day limit on bookings.
                    if (dTime.ToShortDateString() == time.ToShortDateString())
                    {

                        DateTime eTime = Convert.ToDateTime(taskList.Tables[0].Rows[b]["endtime"]);
                        int startHour = dTime.Hour;
                        int startMinute = dTime.Minute;
                        int endHour = eTime.Hour;
                        int endMinute = eTime.Minute;
                        // Hours map to 28.4 pixels each from x=84, and minutes add 14.25 pixels
                        // per half hour; for example, 9:30 gives 84 + 255.6 + 14.25 = 353.85.
                        float x = (float)(84 + startHour * 28.4 + 14.25 * startMinute / 30);
                        float y = (float)(56 + a * 42.7);
                        float x1 = (float)(84 + endHour * 28.4 + 14.25 * endMinute / 30);
                        float y1 = y;
                        gs.DrawLine(p, x, y, x1, y1);
                        
                    }
                }
                time = time.AddDays(1);

            }
        }
        
        // The image is encoded into memory first, and its bytes are written after ClearContent, so
        // no page markup comes before them.
        MemoryStream ms = new MemoryStream();
        image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

        Response.ClearContent();
        Response.ContentType = "image/jpeg";
        Response.BinaryWrite(ms.ToArray());
       
        gs.Dispose();
        image.Dispose();
    }
}
