/*
 * Loads one report record, chosen by the id query-string value, into the public string fields each
 * time the page loads. It does this by copying each column of the first row from the reader that
 * selectReportDetailByID returns.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient; 

public partial class CalendarManage_wrdetail : System.Web.UI.Page
{
    /// <summary>
    /// Every field starts empty and keeps that value when the reader has no row.
    /// </summary>
    public string name = "";
    public string branch = "";
    public string reportName = "";
    public string reportYear = "";
    public string reportType = "";
    public string reportCircle = "";
    public string reportSum = "";
    public string reportPlan = "";
    public string reportNote = ""; 
    protected void Page_Load(object sender, EventArgs e)
    {
        show();
        
    }
    protected void show() 
    { 
        // The id goes to the lookup unchanged, as a string.
        string  pathid=Request.QueryString["id"].ToString();
        Sqlselete sk=new Sqlselete();
        SqlDataReader sreader;
        sreader=sk.selectReportDetailByID(pathid);
        // Only the first row is copied, and any further rows are ignored.
        if(sreader.Read())
        {


            name = sreader["name"].ToString();
            branch = sreader["branch"].ToString();
            reportName = sreader["reportName"].ToString();
            reportYear = sreader["reportYear"].ToString();
            reportType = sreader["reportType"].ToString();
            reportCircle = sreader["reportCircle"].ToString();
            reportSum = sreader["reportSum"].ToString();
            reportPlan = sreader["reportPlan"].ToString();
            reportNote = sreader["reportNote"].ToString(); 
        }
        // The reader is closed whether or not a row was read.
        sreader.Close();
        
    }

}
