/*
 * Streams a JPEG chart of bookings for the next ten days, for the item named by the whichOfibro
 * query parameter. It writes one date per row on a template image starting today, and draws a red
 * bar from each booking's start time to its end time. Bookings are fetched once for the whole
 * window.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.IO;

public partial class car_pic : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        string whichofibro = Request.QueryString["whichOfibro"].ToString();


        System.Drawing.Image image = System.Drawing.Image.FromFile(Server.MapPath("~/images/showOfibro.jpg"));
        Graphics graphic = Graphics.FromImage(image);
        Font font = new Font("宋体", 16);
        DateTime dt = System.DateTime.Now;//应该是得到现在的时间重点
        DateTime dt2 = dt.AddDays(10);
        Sqlselete sql = new Sqlselete();//数据访问层



        DataSet ds = new DataSet();
        try
        {
            ds = sql.selectAllOfibro(dt, dt2,whichofibro);
        }
        catch
        { }
        if (ds.Tables.Count != 0)
        {
            Pen pen = new Pen(Color.Red, 3);
            for (int i = 0; i < 10; i++)
            {
                //画日期!
                graphic.DrawString(dt.ToString("MM月d日"), font, Brushes.Red, 6, (float)(40 + i * 42.5));
                //画线!
                for (int a = 0; a < ds.Tables[0].Rows.Count; a++)
                {
                    //要写线的起点和终点 起点是X1Y1 ;终点是X2,Y2
                    DateTime start = Convert.ToDateTime(ds.Tables[0].Rows[a]["appStartTime"]);
                    // Only the calendar day is compared, so a booking is drawn once, on the row of
                    // the day it starts, whatever its hour.
                    if (start.ToShortDateString() == dt.ToShortDateString())
                    {
                        DateTime end = Convert.ToDateTime(ds.Tables[0].Rows[a]["appEndTime"]);

                        int startHour = start.Hour;
                        int startMin = start.Minute;
                        int endHour = end.Hour;
                        int endMin = end.Minute;
                        float x1, y1, x2, y2;
                        // X starts at 84 and adds 28.4 per hour plus 14.25 per half hour, so 9:30
                        // gives 84 + 255.6 + 14.25 = 353.85.
                        x1 = (float)(84 + startHour * 28.4 + 14.25 *startMin/30 );
                        // The bar sits 16 below its row's date, so row 2 is at 40 + 85.4 + 16 =
                        // 141.4; this row step is 42.7, but the labels use 42.5.
                        y1 = (float)(40 + i * 42.7 + 16);
                        x2 = (float)(84 + endHour * 28.4 + 14.25 *endMin/30 );
                        y2 = y1;

                        graphic.DrawLine(pen, x1, y1, x2, y2);
                    }
                }

                dt = dt.AddDays(1);
            }
        }

        MemoryStream stream = new MemoryStream();
        image.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
        Response.ClearContent();
        Response.ContentType = "image/jpeg";
        Response.BinaryWrite(stream.ToArray());
        graphic.Dispose();
        image.Dispose();
    }
}
