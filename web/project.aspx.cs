/*
 * Keeps counters, comments and suggestions in XML files beside the page. Each method loads its
 * file into a DataSet, changes it, and rewrites the whole file with an xml-stylesheet instruction.
 * Only the suggest operation is reachable from Page_Load: it records the posted suggestion, then
 * redirects the browser to suggest.xml so the updated list is shown with its stylesheet.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
public partial class project : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["operate"] != null)
        {
            switch (Request.QueryString["operate"])
            {
                case "suggest":
                    AddSuggest();
                    // The redirect runs even when AddSuggest returned early for missing fields, in
                    // which case the file is shown unchanged.
                    Response.Redirect("suggest.xml");
                    break;
            }
        }
    }

    protected void AddDownload()
    {
        DataSet ds = new DataSet();
        String path = Server.MapPath("project.xml");
        ds.ReadXml(path);
        // The counter is parsed from text and stored back one higher, so a download value of 41
        // becomes 42.
        ds.Tables["info"].Rows[0]["download"] = int.Parse(ds.Tables["info"].Rows[0]["download"].ToString()) + 1;
        // A null encoding makes the writer emit UTF-8, which matches the encoding named in the
        // declaration written by hand as a processing instruction.
        System.Xml.XmlTextWriter xtw = new System.Xml.XmlTextWriter(path, null);
        xtw.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
        xtw.WriteProcessingInstruction("xml-stylesheet", "type='text/xsl' href='project.xsl'");
        ds.WriteXml(xtw);
        xtw.Flush();
        xtw.Close();
    }

    protected void AddView()
    {
        DataSet ds = new DataSet();
        String path = Server.MapPath("project.xml");
        ds.ReadXml(path);
        // Runs the same read, increment and rewrite cycle as AddDownload, on the view column.
        ds.Tables["info"].Rows[0]["view"] = int.Parse(ds.Tables["info"].Rows[0]["view"].ToString()) + 1;
        System.Xml.XmlTextWriter xtw = new System.Xml.XmlTextWriter(path, null );
        xtw.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
        xtw.WriteProcessingInstruction("xml-stylesheet", "type='text/xsl' href='project.xsl'");
        ds.WriteXml(xtw);
        xtw.Flush();
        xtw.Close();
    }

    protected void AddComment()
    {
        // Both form fields must be posted; if either is absent, nothing is read or written.
        if ((Request.Form["Text_Sender"] == null) || (Request.Form["Text_Content"] == null))
            return;

        DataSet ds = new DataSet();
        String path = Server.MapPath("project.xml");
        ds.ReadXml(path);

        // A file with no comments yet has no comment table, so one with sender, time and content
        // columns is created before the row is added.
        if (ds.Tables[ "comment"] == null)
        {
            ds.Tables.Add("comment");
            ds.Tables["comment"].Columns.Add("sender");
            ds.Tables["comment"].Columns.Add("time");
            ds.Tables["comment"].Columns.Add("content");
        }

        DataRowCollection rows = ds.Tables["comment"].Rows;
        // The sender is stored with the client's IP in parentheses, followed by the server time
        // and the content, in column order.
        rows.Add(new String[] { Request.Form["Text_Sender"].ToString() + "(" + Request.UserHostAddress + ")", DateTime.Now.ToString(), Request.Form["Text_Content"].ToString() });

        System.Xml.XmlTextWriter xtw = new System.Xml.XmlTextWriter(path, null);
        xtw.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
        xtw.WriteProcessingInstruction("xml-stylesheet", "type='text/xsl' href='project.xsl'");
        ds.WriteXml(xtw);
        xtw.Flush();
        xtw.Close();
    }

    protected void AddSuggest()
    {
        if ((Request.Form["Text_Sender"] == null) || (Request.Form["Text_Content"] == null))
            return;

        DataSet ds = new DataSet();
        String path = Server.MapPath("suggest.xml");
        ds.ReadXml(path);

        // Creates a missing table the same way as for comments, here for a suggest table in
        // suggest.xml.
        if (ds.Tables["suggest"] == null)
        {
            ds.Tables.Add("suggest");
            ds.Tables["suggest"].Columns.Add("sender");
            ds.Tables["suggest"].Columns.Add("time");
            ds.Tables["suggest"].Columns.Add("content");
        }

        DataRowCollection rows = ds.Tables["suggest"].Rows;
        rows.Add(new String[] { Request.Form["Text_Sender"].ToString() + "(" + Request.UserHostAddress + ")", DateTime.Now.ToString(), Request.Form["Text_Content"].ToString() });

        System.Xml.XmlTextWriter xtw = new System.Xml.XmlTextWriter(path, null);
        xtw.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
        xtw.WriteProcessingInstruction("xml-stylesheet", "type='text/xsl' href='suggest.xsl'");
        ds.WriteXml(xtw);
        xtw.Flush();
        xtw.Close();
    }
}
